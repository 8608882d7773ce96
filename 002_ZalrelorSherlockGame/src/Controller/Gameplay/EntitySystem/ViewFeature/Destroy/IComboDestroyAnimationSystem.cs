using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// The system that ComboDestroyAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IComboDestroyAnimationSystem : IReactiveSystem
    {
    }
}
