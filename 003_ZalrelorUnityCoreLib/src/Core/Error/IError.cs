/*
 * Read-only view of an error: domain and code identify it, along with its text, extra data, a
 * parent error for chaining and an optional exception.
 */
namespace Zalrelor.UnityCoreLib.Core.Error
{
    using System;
    using System.Collections;

    public interface IError : IStringRepresentable
    {
        int code { get; }
        string domain { get; }
        string description { get; }
        string localizedMessage { get; }
        IDictionary data { get; }
        IError parentError { get; }
        Exception exception { get; }
    }
}
