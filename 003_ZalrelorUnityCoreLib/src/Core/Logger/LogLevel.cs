/*
 * Severity bits that can be combined; All is zero and so sets no bit, and Off is the highest bit.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core.Logger
{
    [Flags]
    public enum LogLevel
    {
        All = 0,
        Trace = 1,
        Debug = 2,
        Info = 4,
        Warn = 8,
        Error = 16,
        Fatal = 32,
        Off = 64
    }
}
