using Zalrelor.Sherlock.Game.View;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Engine behaviour seen through its name and on/off flag.
    /// </summary>
    public interface IEntityBehaviour : IBehaviour
    {
    }
}
