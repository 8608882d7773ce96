using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    /// <summary>
    /// Игровая панель - список целей, бустеры и список ходов.
    /// </summary>
    public interface IUIGamePanel : IUIComponent
    {
        /// <summary>
        /// Количество ходов.
        /// </summary>
        int moveCount { get; set; }
        
        /// <summary>
        /// Номер уровня.
        /// </summary>
        int levelNum { get; set; }

        /// <summary>
        /// Установить фабрику для бустеров.
        /// </summary>
        /// <param name="value">Фабрика.</param>
        void SetBoosterRendererFactory(IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> value);
        
        /// <summary>
        /// Установить фабрику для целей.
        /// </summary>
        /// <param name="value">Фабрика.</param>
        void SetGoalRendererFactory(IDataRendererFactory<IGoal> value);

        /// <summary>
        /// Установить контекст для выбранных бустеров.
        /// </summary>
        /// <param name="context">Контекст.</param>
        void SetBoosterRendererContext(IBoosterContext context);
        
        /// <summary>
        /// Настроить панель.
        /// </summary>
        /// <param name="goals">Цели.</param>
        /// <param name="boosters">Список бустеров.</param>
        /// <param name="goalsContext">Контекст для обновления целей.</param>
        /// <param name="moves">Количество ходов.</param>
        /// <param name="levelNumber">Номер уровня.</param>
        void Setup(
            [NotNull] IModelList<IGoal> goals,
            [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> boosters,
            [NotNull] IGoalRendererContext goalsContext,
            int moves,
            int levelNumber);
        
        /// <summary>
        /// Получить позицию, по которой эмитить хвосты монеток.
        /// </summary>
        /// <returns>Позиция.</returns>
        Vector3 GetBonusMovesActivationEmitPosition();
        
        /// <summary>
        /// Получить позицию для конечной точки анимации хода.
        /// </summary>
        /// <returns>Позиция.</returns>
        Vector3 GetApplyBoosterMovesPoint();
        
        /// <summary>
        /// Получить View цели по индексу.
        /// </summary>
        /// <param name="goalIndex">Индекс цели.</param>
        /// <returns>View цели.</returns>
        [CanBeNull]
        IUIGoalRenderer GetGoalView(int goalIndex);
        
        /// <summary>
        /// Получить точку UI кол-ва ходов для запуска анимации при добалении.
        /// </summary>
        /// <returns>Точка.</returns>
        GameObject GetMovesLabel();

        /// <summary>
        /// Выделить область для перекрытия.
        /// </summary>
        /// <param name="value">Бустер, который нужно перекрыть.</param>
        /// <returns>Выделяемая область.</returns>
        FillCoverHole GetBoosterHighlightRect([NotNull] IInventoryItem<BoosterType, IBoosterProduct> value);
    }
}
