using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    /// <summary>
    /// Marks components that keep an element from being chosen as a target while present.
    /// </summary>
    public interface IElementLockedComponent : IComponent
    {
    }
}
