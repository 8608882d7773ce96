using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus
{
    /// <summary>
    /// Бонус-накопитель.
    /// </summary>
    public interface IUIAccumulativeBonus : IUIAccumulativeProgressBar
    {
        /// <summary>
        /// Компонент окрашивания цвета прогресса.
        /// </summary>
        [CanBeNull]
        IUISpineAnimatedColor progressColor { get; }
        
        /// <summary>
        /// Компонент анимации срабатывания бонуса.
        /// </summary>
        [CanBeNull]
        IUIAnimated activateAnimation { get; }

        /// <summary>
        /// Текущий тип бонус-накопителя.
        /// </summary>
        IAccumulativeBonus currentBonus { get; }
        
        /// <summary>
        /// Позиция, которую заряжает бонус-накопитель.
        /// </summary>
        Vector3 chargeSourcePosition { get; }

        /// <summary>
        /// Настраивает бонус-накопитель.
        /// </summary>
        /// <param name="commonFactory">Фабрика common-объектов.</param>
        /// <param name="animationFactory">Фабрика анимаций.</param>
        /// <param name="bonus">Тип бонус-накопителя.</param>
        void Setup(
            ICommonTaskFactory commonFactory,
            IUIAnimationFactory animationFactory,
            IAccumulativeBonus bonus);

        /// <summary>
        /// Выполняет проверку состояния бонус-накопителя и ставит флаг активности бонуса.
        /// </summary>
        /// <param name="value">Доступен ли бонус-накопитель для начисления прогресса</param>
        void CheckSetActive(bool value);

        /// <summary>
        /// Запустить анимацию активации бонуса.
        /// </summary>
        /// <param name="didComplete">Вызывается по окончании анимации.</param>
        void PlayActivationAnimation(System.Action didComplete);
        
        /// <summary>
        /// Запустить анимацию увеличения прогресса.
        /// </summary>
        /// <param name="count">Кол-во прогресса.</param>
        /// <param name="didComplete">Вызывается по окончании анимации.</param>
        void AnimateAddLightning(int count, [NotNull] System.Action didComplete);
    }
}
