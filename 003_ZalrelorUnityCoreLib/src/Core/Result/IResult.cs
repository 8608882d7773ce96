/*
 * Outcome of an operation: an error when it failed, data, and a handled flag that can be set.
 */
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.UnityCoreLib.Core.Result
{
    public interface IResult : IStringRepresentable
    {
        IError error { get; }

        object data { get; }

        bool isHandled { get; set; }
    }
}
