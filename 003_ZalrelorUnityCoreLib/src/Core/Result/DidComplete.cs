/*
 * Completion callback types: one takes an untyped result, the other a result with typed data.
 */
namespace Zalrelor.UnityCoreLib.Core.Result
{
    public delegate void DidComplete(IResult result);
    public delegate void DidComplete<in TResultData>(IResult<TResultData> result);
}
