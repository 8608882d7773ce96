using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame
{
    /// <summary>
    /// SQLite concrete фабрика для задач данных игрока.
    /// </summary>
    public class SQLitePlayerGameTaskFactory : Controller.Factory, ISQLitePlayerGameTaskFactory
    {
        /// <summary>
        /// Контроллер для SQLite.
        /// </summary>
        private ISQLiteController _controller;

        /// <summary>
        /// Контроллер настроек.
        /// </summary>
        private IOptionsController _optionsController;

        /// <summary>
        /// Controller: Время.
        /// </summary>
        private ITimeController _controllersTime;

        /// <summary>
        /// Фабрика для задач-конструкторов таблиц.
        /// </summary>
        private ISQLiteTableTaskFactory _tableTaskFactory;

        /// <summary>
        /// Фабрика для задач.
        /// </summary>
        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// Фабрика для SQLite задач списания.
        /// </summary>
        private ISQLiteConsumeTaskFactory _consumeTaskFactory;

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="SQLitePlayerGameTaskFactory"/> класса.
        /// </summary>
        /// <param name="controller">Контроллер для SQLite.</param>
        /// <param name="optionsController">Контроллер настроек.</param>
        /// <param name="controllersTime">Controller: Время.</param>
        /// <param name="commonTaskFactory">Фабрика для задач.</param>
        /// <param name="tableTaskFactory">Фабрика для задач-конструкторов таблиц.</param>
        /// <param name="consumeTaskFactory">Фабрика для SQLite задач списания.</param>
        /// <exception cref="System.ArgumentNullException"><c>controller</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>optionsController</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>controllersTime</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>commonTaskFactory</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException">
        /// <c>tableTaskFactory</c> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentNullException"><c>consumeTaskFactory</c> is <c>null</c>.</exception>
        public SQLitePlayerGameTaskFactory([NotNull] ISQLiteController controller,
            [NotNull] IOptionsController optionsController,
            [NotNull] ITimeController controllersTime,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory)
        {
            // Every dependency is required. A null one throws here instead of inside a created
            // task.
            if (controller == null)
                throw new ArgumentNullException("controller");

            if (optionsController == null)
                throw new ArgumentNullException("optionsController");

            if (controllersTime == null)
                throw new ArgumentNullException("controllersTime");

            if (commonTaskFactory == null)
                throw new ArgumentNullException("commonTaskFactory");

            if (tableTaskFactory == null)
                throw new ArgumentNullException("tableTaskFactory");

            if (consumeTaskFactory == null)
                throw new ArgumentNullException("consumeTaskFactory");

            _controller = controller;
            _optionsController = optionsController;
            _controllersTime = controllersTime;
            _commonTaskFactory = commonTaskFactory;
            _tableTaskFactory = tableTaskFactory;
            _consumeTaskFactory = consumeTaskFactory;
        }

        /// <summary>
        /// Создает задачу завершения игры с проигрышем за уровень.
        /// </summary>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="playerData">Данные игрока.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="reason">Причина окончания.</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        /// <returns>Задача.</returns>
        /// <exception cref="System.ArgumentNullException"><c>gameData</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>playerData</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>inventoryItems</c> is <c>null</c>.</exception>
        public ITask<object> CreateFinishGameLevelWithFail(PlayerGameData gameData,
            PlayerData playerData,
            IList<InventoryItemData> inventoryItems, FinishGameReason reason, int goals, int moves)
        {
            // These checks throw before a task is built, so the caller gets the parameter name at
            // once.
            if (gameData == null)
                throw new ArgumentNullException(nameof(gameData));
            if (playerData == null)
                throw new ArgumentNullException(nameof(playerData));
            if (inventoryItems == null)
                throw new ArgumentNullException(nameof(inventoryItems));

            // The time manager and options are read when the task is created. Later swaps of
            // either controller do not reach a task that was already created.
            return new SQLiteFinishLevelWithFailTask(_controller,
                _tableTaskFactory,
                _commonTaskFactory,
                _controllersTime.timeManager,
                _optionsController.options,
                gameData,
                playerData,
                inventoryItems,
                reason,
                goals, moves);
        }

        /// <summary>
        /// Создает задачу завершения игры в случае успешного завершения.
        /// </summary>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="playerData">Данные игрока.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="bonusCoins">Бонусная сумма монет для начистения за пройденный уровень.</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        /// <returns>Задача.</returns>
        /// <exception cref="System.ArgumentNullException"><c>gameData</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>playerData</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>inventoryItems</c> is <c>null</c>.</exception>
        public ITask<IList<PrizeData>> CreateFinishGameLevelWithComplete(PlayerGameData gameData,
            PlayerData playerData,
            IList<InventoryItemData> inventoryItems,
            int bonusCoins,
            int goals,
            int moves)
        {
            if (gameData == null)
                throw new ArgumentNullException(nameof(gameData));
            if (playerData == null)
                throw new ArgumentNullException(nameof(playerData));
            if (inventoryItems == null)
                throw new ArgumentNullException(nameof(inventoryItems));

            // Coins per level and the multipliers come from the current options at creation time.
            return new SQLiteFinishLevelWithCompleteTask(_controller,
                _tableTaskFactory,
                _commonTaskFactory,
                _consumeTaskFactory,
                _optionsController.options,
                gameData,
                playerData,
                inventoryItems, bonusCoins,
                goals,
                moves);
        }

        /// <summary>
        /// Создает задачу завершения игры с отменой.
        /// </summary>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="reason">Причина окончания.</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        /// <returns>Задача.</returns>
        public ITask<object> CreateFinishGameLevelWithCancel(PlayerGameData gameData,
            IList<InventoryItemData> inventoryItems,
            FinishGameReason reason,
            int goals,
            int moves)
        {
            // No null checks here. The base task constructor throws ArgumentNullException for a
            // null gameData or inventoryItems.
            return new SQLiteFinishLevelWithCancelTask(_controller,
                _tableTaskFactory,
                _commonTaskFactory,
                gameData,
                inventoryItems,
                reason,
                goals,
                moves);
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            // The references are only released. The shared factories and controllers are not
            // disposed here.
            _controller = null;
            _optionsController = null;
            _controllersTime = null;
            _tableTaskFactory = null;
            _commonTaskFactory = null;
            _consumeTaskFactory = null;
        }
    }
}
