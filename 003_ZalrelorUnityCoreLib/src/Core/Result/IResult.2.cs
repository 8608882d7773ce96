/*
 * Result with typed data; the new data property hides the object-typed one from IResult.
 */
namespace Zalrelor.UnityCoreLib.Core.Result
{
    public interface IResult<out TResultData> : IResult
    {
        new TResultData data { get; }
    }
}
