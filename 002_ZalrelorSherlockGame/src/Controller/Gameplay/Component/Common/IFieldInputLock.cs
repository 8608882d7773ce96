using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common
{
    /// <summary>
    /// Marks state components that block player input on the field while present.
    /// </summary>
    public interface IFieldInputLock : IComponent
    {
    }
}
