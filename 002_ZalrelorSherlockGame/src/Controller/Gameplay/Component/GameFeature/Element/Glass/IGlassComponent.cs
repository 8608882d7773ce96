using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Glass
{
    /// <summary>
    /// Marks the glass layer component.
    /// </summary>
    public interface IGlassComponent : IComponent
    {
    }
}
