namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Аниматор поверх компонента Animator.
    /// </summary>
    public interface IUnityAnimator : IAnimator
    {
    }
}
