using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Анимации последовательно.
    /// Представляет из себя обертку над <see cref="IAnimation"/> для запуска последовательно.
    /// </summary>
    public class SequenceAnimation : TaskSequence, ICompositeAnimation
    {
    }
}
