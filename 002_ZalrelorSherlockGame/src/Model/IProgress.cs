/*
 * Exposes one settable float progress value.
 */
namespace Zalrelor.Sherlock.Game.Model
{
    public interface IProgress
    {
        float progress { get; set; }
    }
}
