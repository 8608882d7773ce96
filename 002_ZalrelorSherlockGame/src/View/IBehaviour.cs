/*
 * Contract for an object with a writable name and enabled flag.
 */
namespace Zalrelor.Sherlock.Game.View
{
    public interface IBehaviour
    {
        string name { get; set; }
        bool isEnabled { get; set; }
    }
}
