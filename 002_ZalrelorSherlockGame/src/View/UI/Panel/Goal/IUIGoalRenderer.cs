using Zalrelor.Sherlock.Game.Model.Goal;
using System;
using UnityEngine;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Goal
{
    /// <summary>
    /// Отрисовщик цели.
    /// </summary>
    public interface IUIGoalRenderer : IDataRenderer<IGoal>
    {
        /// <summary>
        /// Целевая позиция для эффекта обновления в мировых координатах.
        /// </summary>
        Vector3 updateAnimationTarget { get; }
        
        /// <summary>
        /// Трансформ для иконки.
        /// </summary>
        ITransformComponent iconTransform { get; }

        /// <summary>
        /// Анимация эффекта обновления.
        /// </summary>
        IUIAnimated effectAnimation { get; }

        /// <summary>
        /// Анимация галочки.
        /// </summary>
        IUIAnimated checkMarkAnimation { get; }

        /// <summary>
        /// Запуск анимации обновления прогресса.
        /// </summary>
        void PlayUpdateAnimation();
    }

    /// <summary>
    /// Flag values, so a mask such as Proceed | Complete equals 3.
    /// </summary>
    [Flags]
    public enum UIGoalRendererState
    {
        None = 0,
        Proceed = 1,
        Complete = 2,
    }
}
