using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Layout;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    /// <summary>
    /// Интерфейс окна награду после дела.
    /// </summary>
    public interface IUIInvestigationRewardWindow : IUIWindow<object>
    {
        #region Components

        /// <summary>
        /// Анимация свечения.
        /// </summary>
        IUIAnimated glowAnimation { get; }

        /// <summary>
        /// Анимация подарка.
        /// </summary>
        IUIAnimated presentAnimation { get; }

        /// <summary>
        /// Анимация заголовка.
        /// </summary>
        ITransformComponent titleAnimated { get; }

        /// <summary>
        /// Анимация призов.
        /// </summary>
        ITransformComponent prizesAnimated { get; }

        /// <summary>
        /// Анимация надписи "Закрыть".
        /// </summary>
        ITransformComponent closeLabelAnimated { get; }

        /// <summary>
        /// Анимация изменения сцвета лучей.
        /// </summary>
        IUISpineAnimatedColor raysColor { get; }

        /// <summary>
        /// Layout group that holds the reward items.
        /// </summary>
        IUILayoutGroup rewardLayoutGroup { get; }

        #endregion



        /// <summary>
        /// Настроить окно.
        /// </summary>
        /// <param name="dataProvider">Объекты с награды.</param>
        void Setup([NotNull] IReadOnlyList<IPrize> dataProvider);
    }
}
