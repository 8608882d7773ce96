using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Анимация на игровом поле, о событиях которой можно узнать (например, "Ready").
    /// </summary>
    public interface IGameplayAnimatedViewAnimation : IAnimation, IAnimationEventDispatcher
    {
    }
}
