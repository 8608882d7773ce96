namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Предоставляет возможность вручную обновить состояние анимации.
    /// </summary>
    public interface ISpineAnimationUpdater
    {
        /// <summary>
        /// The delta should be in seconds, as in IManualUpdateAnimation.
        /// </summary>
        void Update(float deltaTime);
    }
}
