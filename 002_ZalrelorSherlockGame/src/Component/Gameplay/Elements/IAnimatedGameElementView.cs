using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    /// <summary>
    /// Element view whose states are named animations.
    /// </summary>
    public interface IAnimatedGameElementView : IGameElementView, IGameplayAnimatedView
    {
    }
}
