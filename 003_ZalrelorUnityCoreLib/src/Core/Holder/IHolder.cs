/*
 * Contract for per-object reference counts: capture, release, and queries for one object or for
 * whether anything is held.
 */
using System;

namespace Zalrelor.UnityCoreLib.Core.Holder
{
    public interface IHolder : IDisposable
    {
        int Capture(object obj);

        int Release(object obj, bool ignoreCount = false);

        bool IsCaptured(object obj);

        bool IsEmpty();
    }
}
