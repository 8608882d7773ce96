using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Параллельная анимация.
    /// Представляет из себя обертку над <see cref="IAnimation"/> для запуска параллельно.
    /// </summary>
    public class ParallelAnimation : TaskParallels, ICompositeAnimation
    {
        /// <summary>
        /// Every given animation is added in order; passing null for the array throws when its
        /// length is read.
        /// </summary>
        public ParallelAnimation(params IAnimation[] animations)
        {
            for (int i = 0, l = animations.Length; i < l; i++)
            {
                Add(animations[i]);
            }
        }
    }
}
