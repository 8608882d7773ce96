/*
 * Contract for an object whose alpha value can be read and written.
 */
namespace Zalrelor.Sherlock.Game.View
{
    public interface IAlphaObject
    {
        float alpha { get; set; }
    }
}
