using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Creates goals, the accumulative bonus and the gameplay model.
    /// </summary>
    public interface IGameFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает задание по набору определенного цвета.
        /// </summary>
        [NotNull]
        IColorElementGoal CreateColorElementGoal(
            ElementColor color,
            int count,
            ElementType elementType = ElementType.Crystal,
            GoalType goalType = GoalType.Collect);

        /// <summary>
        /// Создает задания.
        /// </summary>
        /// <param name="goalType">Тип задания.</param>
        /// <param name="elementType">Тип элемента.</param>
        /// <param name="count">Кол-во.</param>
        [NotNull]
        IElementGoal CreateElementGoal(GoalType goalType, ElementType elementType, int count);

        /// <summary>
        /// Data is required; the bonus is built from it.
        /// </summary>
        [NotNull]
        IAccumulativeBonus CreateAccumulativeBonus([NotNull] AccumulativeBonusData data);

        /// <summary>
        /// Создает геймплей.
        /// </summary>
        /// <param name="gameParams">Параметры игры.</param>
        /// <param name="game">Игра.</param>
        /// <param name="triggerStorage">Хранилище триггеров.</param>
        /// <param name="playLevelParams">Параметры запуска уровня.</param>
        [NotNull]
        IGameplay CreateGameplay(
            [NotNull] IGameParams gameParams,
            [NotNull] IGame game,
            [CanBeNull] IGameplayTriggerStorage triggerStorage,
            PlayLevelParams playLevelParams = default);
    }
}
