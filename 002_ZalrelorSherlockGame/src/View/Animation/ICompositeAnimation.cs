using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Анимация, составленная из других анимаций (последовательно или параллельно).
    /// </summary>
    public interface ICompositeAnimation : IAnimation, ICompositeTask<object>
    {
    }
}
