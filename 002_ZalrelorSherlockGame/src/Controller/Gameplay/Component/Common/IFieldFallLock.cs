using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common
{
    /// <summary>
    /// Marks components that hold the field's elements from falling while present.
    /// </summary>
    public interface IFieldFallLock : IComponent
    {
    }
}
