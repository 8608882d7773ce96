using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для entity анимаций.
    /// </summary>
    public static class AnimationEntityExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Добавляет компонент анимации.
        /// Нужен для поддержки старых версий, чтобы не добавлять новый компонент
        /// и не сбивать сохранения.
        /// </summary>
        /// <param name="entity">Сущность анимации.</param>
        /// <param name="animationId">Id анимации.</param>
        /// <param name="value">Реализация анимации.</param>
        /// <param name="gameIdsForLock">Id игровых сущностей для блокирования. Если пустой, то bool флаг не будет установлен.</param>
        /// <param name="saveToState">Использовать обычные блокировки.</param>
        /// <param name="emptyDependency">Id сущностей состояний для блокирования. Если пустой, то bool флаг не будет установлен.</param>
        public static void AddAnimation([NotNull] this AnimationEntity entity,
                                        AnimationId animationId,
                                        [NotNull] IAnimation value,
                                        int[] gameIdsForLock = null,
                                        bool saveToState = true,
                                        int[] emptyDependency = null)
        {
            // Forwards with null view ids, so callers using this overload never lock view
            // entities.
            entity.AddAnimation(animationId, value, gameIdsForLock, saveToState, emptyDependency, null);
        }

        #endregion
    }
}
