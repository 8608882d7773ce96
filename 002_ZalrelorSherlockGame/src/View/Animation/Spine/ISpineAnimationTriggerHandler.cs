using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Обработчик для тригерных анимаций.
    /// Принимает результатом название воспроизведенной анимации.
    /// </summary>
    public interface ISpineAnimationTriggerHandler
    {
        /// <summary>
        /// The result holds the name of the animation that played.
        /// </summary>
        void OnTriggerAnimationCompleted(IResult result);
    }
}
