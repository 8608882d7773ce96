using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// The system that SuperComboDestroyAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface ISuperComboDestroyAnimationSystem : IReactiveSystem
    {
    }
}
