namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Представление на сцене, которое проигрывает анимации.
    /// </summary>
    public interface IAnimatedView : IView, IAnimated
    {
    }
}
