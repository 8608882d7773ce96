/*
 * Counter exposing a settable value of type InfCounterValue.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Component
{
  public interface IInfinityCounter
  {
    InfCounterValue value { get; set; }
  }
}
