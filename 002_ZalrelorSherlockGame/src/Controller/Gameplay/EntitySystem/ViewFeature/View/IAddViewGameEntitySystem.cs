using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    /// <summary>
    /// The system that AddViewGameEntitySystem implements, as the factories return it.
    /// </summary>
    public interface IAddViewGameEntitySystem : IReactiveSystem
    {
    }
}
