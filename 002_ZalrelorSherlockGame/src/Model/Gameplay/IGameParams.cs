using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Параметры игры.
    /// </summary>
    /// <remarks>
    /// Используется при создании уровня и передачи параметров игровому контроллеру.
    /// </remarks>
    public interface IGameParams : IModel, IStringRepresentable, ILevelDataContainer
    {
        /// <summary>
        /// Номер уровня.
        /// </summary>
        int levelNum { get; }

        /// <summary>
        /// Ревизия элементов игры.
        /// </summary>
        int revision { get; }

        /// <summary>
        /// Количество ходов в начале (для пустого поля).
        /// </summary>
        int movesCount { get; }

        /// <summary>
        /// Набор для случайной генерации цветов или null, если цвета не используются в игре.
        /// </summary>
        [CanBeNull]
        IProbabilitySet colorProbabilitySet { get; }

        /// <summary>
        /// Цели.
        /// </summary>
        [NotNull, NotEmpty]
        IModelList<IGoal> goals { get; }

        /// <summary>
        /// Выбранная сложность уровня.
        /// </summary>
        LevelDifficulty difficulty { get; }

        /// <summary>
        /// Выбранные бустеры.
        /// </summary>
        [NotNull]
        IList<BoosterType> selectedBoosters { get; }

        /// <summary>
        /// Активные бустеры.
        /// </summary>
        [NotNull]
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters { get; }

        /// <summary>
        /// Пассивные бустеры.
        /// </summary>
        [NotNull]
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters { get; }

        /// <summary>
        /// Накопительный бонус или null, если он отключен.
        /// </summary>
        [CanBeNull]
        IAccumulativeBonus accumulativeBonus { get; }
    }
}
