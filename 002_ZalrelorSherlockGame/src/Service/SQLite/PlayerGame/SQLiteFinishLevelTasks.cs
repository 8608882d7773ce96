using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame
{
    /// <summary>
    /// Базовая задача выполнения окончания игры.
    /// </summary>
    /// <typeparam name="TResultData">Тип результата.</typeparam>
    public abstract class SQLiteFinishLevelBaseTask<TResultData> : SQLiteServiceTask<TResultData>
        where TResultData : class
    {
        /// <summary>
        /// Фабрика для задач.
        /// </summary>
        protected ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// Фабрика для SQLite задач-конструкторов таблиц.
        /// </summary>
        protected ISQLiteTableTaskFactory _tableTaskFactory;

        /// <summary>
        /// Данные игры.
        /// </summary>
        private PlayerGameData _gameData;

        /// <summary>
        /// Причина окончания.
        /// </summary>
        private FinishGameReason _reason;

        /// <summary>
        /// Результат: Колличество целей.
        /// </summary>
        private int _goals;

        /// <summary>
        /// Результат: Колличество тапов.
        /// </summary>
        private int _moves;

        /// <summary>
        /// Список использованных предметных вещей (бустеры).
        /// </summary>
        private IList<InventoryItemData> _inventoryItems;

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="SQLiteFinishLevelBaseTask{TResultData}"/> class.
        /// </summary>
        /// <param name="controller">Контроллер SQLite.</param>
        /// <param name="commonTaskFactory">Common task factory.</param>
        /// <param name="tableTaskFactory">Фабрика для SQLite задач-конструкторов таблиц.</param>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        /// <param name="reason">Причина окончания.</param>
        public SQLiteFinishLevelBaseTask([NotNull] ISQLiteController controller,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] PlayerGameData gameData,
            [NotNull] IList<InventoryItemData> inventoryItems,
            int goals, int moves,
            FinishGameReason reason) : base(controller)
        {
            // The controller is passed to the base class and is not checked here.
            if (commonTaskFactory == null)
                throw new ArgumentNullException("commonTaskFactory");

            if (tableTaskFactory == null)
                throw new ArgumentNullException("tableTaskFactory");

            if (gameData == null)
                throw new ArgumentNullException("gameData");

            if (inventoryItems == null)
                throw new ArgumentNullException("inventoryItems");

            _commonTaskFactory = commonTaskFactory;
            _tableTaskFactory = tableTaskFactory;
            _gameData = gameData;
            _reason = reason;
            _moves = moves;
            _goals = goals;
            _inventoryItems = inventoryItems;
        }

        /// <inheritdoc />
        protected override void DoExecute()
        {
            var sequence = _commonTaskFactory.CreateSequence<object>();
            var gameData = _gameData;

            // The finish result is written into the shared PlayerGameData before any subclass
            // logic runs. Later steps and the final save see these values.
            gameData.reason = _reason;
            gameData.goals = _goals;
            gameData.moves = _moves;

            // The subclass adds its steps first, and the game-data save goes last. If OnFinishGame
            // returns false, the task has already failed, and no step runs, including the
            // game-data save.
            if (OnFinishGame(gameData, sequence))
            {
                var saveGameTask = _tableTaskFactory.CreateSavePlayerGameData(gameData);

                sequence.Add(saveGameTask, 1f);

                // The steps run in the order they were added. Any step error fails the whole task
                // with code 2.
                ExecuteChildTask(sequence, OnSequenceComplete);
            }
        }

        /// <inheritdoc />
        protected override void WillDispose()
        {
            // The base cleanup runs first, then the references are dropped so disposed tasks do
            // not keep player data alive.
            base.WillDispose();

            _commonTaskFactory = null;
            _tableTaskFactory = null;
            _gameData = null;
            _reason = FinishGameReason.None;
            _goals = 0;
            _moves = 0;
            _inventoryItems = null;
        }

        /// <summary>
        /// Добавляет потребление использованных бустеров в последовательность выполнения задач.
        /// </summary>
        /// <param name="sequence">Последовательность выполнения задач.</param>
        /// <returns>false в случае ошибки.</returns>
        protected bool AddSpendBoosters(ITaskSequence<object> sequence)
        {
            try
            {
                // gameData.boosters is a comma-separated list of BoosterType names. Empty or null
                // means no boosters were spent, and nothing is consumed.
                if (!string.IsNullOrEmpty(_gameData.boosters))
                {
                    // The names are split on ',' only, so a name with spaces around it may fail to
                    // parse. Enum.Parse is case-sensitive and throws on an unknown name, which is
                    // caught below.
                    var boosterTypesStr = _gameData.boosters.Split(',');
                    var items = _inventoryItems;
                    var count = items.Count;

                    for (int i = 0, imax = boosterTypesStr.Length; i < imax; i++)
                    {
                        // Each booster maps to an inventory item by its enum integer value.
                        var boosterType = Enum.Parse(typeof(BoosterType), boosterTypesStr[i]);
                        var boosterId = (int)boosterType;
                        var isBoosterExists = false;

                        for (int j = 0; j < count; j++)
                        {
                            var item = items[j];

                            // One unit is taken from the first matching item that has stock. The
                            // same booster listed twice takes two units.
                            if (item.itemId == boosterId && item.count > 0)
                            {
                                // The item is changed in memory right away. The database save is
                                // queued and happens only when the sequence runs.
                                item.count--;

                                sequence.Add(_tableTaskFactory.CreateSaveInventoryItemData(item), 1f);

                                isBoosterExists = true;

                                break;
                            }
                        }

                        // A missing or empty booster is logged, not failed, so the level result is
                        // still saved.
                        if (!isBoosterExists)
                        {
                            ULog.Error($"Add for spend booster error. {boosterType} not in player inventory.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error fails the task with code 2 and returns false, so the caller adds
                // no save steps.
                FailWithException(ServerServiceErrorCodes.saveError,
                    $"Add for spend booster error", lang.serviceErrorSaveDataFailedMsg, ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// На завершение последовательности.
        /// </summary>
        /// <param name="res">Результат.</param>
        private void OnSequenceComplete(ITaskResult<ITask<object>, object> res)
        {
            // A late callback after an interrupt or an earlier failure is ignored.
            if (isWorkingPhase)
            {
                if (res.error == null)
                {
                    Succeed(GetResult());
                }
                else
                {
                    FailWith(ServiceErrorCode.domain, ServerServiceErrorCodes.saveError, "Finish game sequence failed",
                        lang.serviceErrorSaveDataFailedMsg, res.error);
                }
            }
        }

        /// <summary>
        /// Вызывается при необходимости выполнить окончание игры.
        /// </summary>
        /// <param name="gameData">Данные с игрой.</param>
        /// <param name="sequence">Последовательность выполнения задач.</param>
        /// <returns>false, В случае ошибки или необходимости остановить выполнение задачи.</returns>
        protected abstract bool OnFinishGame(PlayerGameData gameData,
            ITaskSequence<object> sequence);

        /// <summary>
        /// Возвращает результат работы.
        /// </summary>
        /// <returns>Результат работы.</returns>
        protected abstract TResultData GetResult();
    }

    /// <summary>
    /// Задача выполнения окончания игры с отменой.
    /// </summary>
    public class SQLiteFinishLevelWithCancelTask : SQLiteFinishLevelBaseTask<object>
    {
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="SQLiteFinishLevelWithCancelTask"/> class.
        /// </summary>
        /// <param name="controller">Контроллер SQLite.</param>
        /// <param name="tableTaskFactory">Фабрика для SQLite задач-конструкторов таблиц.</param>
        /// <param name="commonTaskFactory">Фабрика для задач.</param>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="reason">Причина окончания.</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        public SQLiteFinishLevelWithCancelTask([NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] PlayerGameData gameData,
            [NotNull] IList<InventoryItemData> inventoryItems,
            FinishGameReason reason,
            int goals,
            int moves)
            : base(controller, commonTaskFactory, tableTaskFactory, gameData, inventoryItems, goals, moves, reason)
        {
        }

        /// <inheritdoc />
        protected override bool OnFinishGame(PlayerGameData gameData, ITaskSequence<object> sequence)
        {
            // Cancel adds no steps. Only the reason, goals, moves and game data are saved.
            return true;
        }

        /// <inheritdoc />
        protected override object GetResult()
        {
            // Для отмены результат не нужен
            return null;
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
            // Ничего не делаем
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            // Ничего не делаем
        }
    }

    /// <summary>
    /// Задача выполнения окончания игры на победу.
    /// </summary>
    public class SQLiteFinishLevelWithCompleteTask : SQLiteFinishLevelBaseTask<IList<PrizeData>>
    {
        /// <summary>
        /// Настройки.
        /// </summary>
        private IOptions _options;

        /// <summary>
        /// Фабрика для SQLite задач списания.
        /// </summary>
        private ISQLiteConsumeTaskFactory _consumeTaskFactory;

        /// <summary>
        /// Данные игры.
        /// </summary>
        private PlayerData _playerData;

        /// <summary>
        /// Результат: Количество бонусных монет.
        /// </summary>
        private int _bonusCoins;

        /// <summary>
        /// Инициализирует новый экземпляр
        /// <see cref="SQLiteFinishLevelWithCompleteTask"/> class.
        /// </summary>
        /// <param name="controller">Контроллер SQLite.</param>
        /// <param name="tableTaskFactory">Фабрика для SQLite задач-конструкторов таблиц.</param>
        /// <param name="commonTaskFactory">Фабрика для задач.</param>
        /// <param name="consumeTaskFactory">Фабрика для SQLite задач списания.</param>
        /// <param name="options">Настройки.</param>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="playerData">Данные игрока.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        public SQLiteFinishLevelWithCompleteTask([NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory,
            [NotNull] IOptions options,
            [NotNull] PlayerGameData gameData,
            [NotNull] PlayerData playerData,
            [NotNull] IList<InventoryItemData> inventoryItems,
            int bonusCoins,
            int goals,
            int moves)
            : base(controller, commonTaskFactory, tableTaskFactory, gameData, inventoryItems, goals, moves,
                FinishGameReason.Complete)
        {
            // The base constructor already throws on a null tableTaskFactory, so this check only
            // repeats it.
            if (tableTaskFactory == null)
                throw new ArgumentNullException("tableTaskFactory");

            if (consumeTaskFactory == null)
                throw new ArgumentNullException("consumeTaskFactory");

            if (options == null)
                throw new ArgumentNullException("options");

            if (playerData == null)
                throw new ArgumentNullException("playerData");

            _consumeTaskFactory = consumeTaskFactory;
            _options = options;
            _playerData = playerData;
            _bonusCoins = bonusCoins;
        }

        /// <inheritdoc />
        protected override bool OnFinishGame(PlayerGameData gameData, ITaskSequence<object> sequence)
        {
            var options = _options;

            // The level is raised in memory first. It is saved by the step added below.
            _playerData.level++;

            // Hard and Hardest both use the difficulty multipliers. Other difficulties use 1.
            var isHardGame = gameData.levelDifficulty == LevelDifficulty.Hard ||
                             gameData.levelDifficulty == LevelDifficulty.Hardest;

            var prizes = new PrizeData[]
            {
                new PrizeData
                {
                    // Bonus coins are added after the multiplier. Example: coinsPerLevel 10,
                    // multiplier 3, bonus 5 on a hard level gives 10*3+5 = 35.
                    type = PrizeType.Coins,

                    count = options.coinsPerLevel *
                            (isHardGame ? options.coinsLevelDifficultyMultiplier : 1) + _bonusCoins
                },
                new PrizeData
                {
                    type = PrizeType.Stars,
                    count = isHardGame ? options.starsLevelDifficultyMultiplier : 1
                }
            };

            // The prizes are kept as the task result. GetResult returns them on success.
            predefinedResult = prizes;

            sequence.Add(CreateSavePlayerParam(_tableTaskFactory, _playerData, nameof(_playerData.level)), 1f);

            // Списываем призы
            _consumeTaskFactory.AddConsume(sequence, _playerData, prizes);

            // The booster steps come after the level and prize steps. If parsing fails, the task
            // fails before any of them runs.
            return AddSpendBoosters(sequence);
        }

        /// <inheritdoc />
        protected override IList<PrizeData> GetResult()
        {
            return predefinedResult;
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
            // Ничего не делаем
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _consumeTaskFactory = null;
            _options = null;
            _playerData = null;
            _bonusCoins = 0;
        }
    }

    /// <summary>
    /// Задача выполнения окончания игры на проигрыш.
    /// </summary>
    public class SQLiteFinishLevelWithFailTask : SQLiteFinishLevelBaseTask<object>
    {
        /// <summary>
        /// Менеджер времени.
        /// </summary>
        private ITimeManager _timeManager;

        /// <summary>
        /// Настройки.
        /// </summary>
        private IOptions _options;

        /// <summary>
        /// Данные игры.
        /// </summary>
        private PlayerData _playerData;

        /// <summary>
        /// Инициализирует новый экземпляр
        /// <see cref="SQLiteFinishLevelWithFailTask"/> class.
        /// </summary>
        /// <param name="controller">Контроллер SQLite.</param>
        /// <param name="tableTaskFactory">Фабрика для SQLite задач-конструкторов таблиц.</param>
        /// <param name="commonTaskFactory">Фабрика для задач.</param>
        /// <param name="timeManager">Менеджер времени.</param>
        /// <param name="options">Настройки.</param>
        /// <param name="gameData">Данные игры.</param>
        /// <param name="playerData">Данные игрока.</param>
        /// <param name="inventoryItems">Список использованных предметных вещей (бустеры).</param>
        /// <param name="reason">Причина окончания.</param>
        /// <param name="goals">Колличество целей.</param>
        /// <param name="moves">Колличество тапов.</param>
        /// <exception cref="System.ArgumentNullException"><c>timeManager</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><c>options</c> is <c>null</c>.</exception>
        public SQLiteFinishLevelWithFailTask([NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ITimeManager timeManager,
            [NotNull] IOptions options,
            [NotNull] PlayerGameData gameData,
            [NotNull] PlayerData playerData,
            [NotNull] IList<InventoryItemData> inventoryItems,
            FinishGameReason reason,
            int goals, int moves)
            : base(controller, commonTaskFactory, tableTaskFactory, gameData, inventoryItems, goals, moves, reason)
        {
            if (timeManager == null)
                throw new ArgumentNullException("timeManager");

            if (options == null)
                throw new ArgumentNullException("options");

            if (playerData == null)
                throw new ArgumentNullException("playerData");

            _timeManager = timeManager;
            _options = options;
            _playerData = playerData;
        }

        /// <inheritdoc />
        protected override bool OnFinishGame(PlayerGameData gameData, ITaskSequence<object> sequence)
        {
            // Отнимаем жизнь
            if (CheckAndRemoveLiveOrFail(gameData))
            {
                sequence.Add(CreateSavePlayerParams(_tableTaskFactory, _playerData,
                    nameof(_playerData.lives), nameof(_playerData.livesRestore)), 1f);
            }
            else
            {
                return false;
            }

            return AddSpendBoosters(sequence);
        }

        /// <inheritdoc />
        protected override object GetResult()
        {
            // Для проигрыша результат не нужен
            return null;
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
            // Ничего не делаем
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _options = null;
            _playerData = null;
        }

        /// <summary>
        /// Проверяет возможность отнять одну жизнь или возвращает в случае ошибки соответствующую ошибку.
        /// </summary>
        /// <param name="gameData">Данные игры.</param>
        /// <returns>true, если можно отнять жизнь.</returns>
        private bool CheckAndRemoveLiveOrFail(PlayerGameData gameData)
        {
            DateTime timeCurrent = _timeManager.currentTime;

            // With infinite lives still active (infLives is later than now), no life is taken and
            // the task succeeds.
            if (_playerData.infLives < timeCurrent)
            {
                // With 0 lives and no active infinite lives, the task fails with code 12. The
                // caller then saves nothing.
                if (_playerData.lives > 0)
                {
                    var lives = _playerData.lives;
                    var livesRestore = _playerData.livesRestore;
                    var levelStarted = gameData.levelStarted;
                    var lifeTimeRestoreSeconds = _options.lifeTimeRestoreSeconds;
                    var livesMax = _options.livesMax;

                    // An unset restore time is treated as "now", so the next restore is counted
                    // from the current time.
                    if (livesRestore.IsDefault())
                    {
                        ULog.Warn("Trying to restore lives while livesRestore is undefined");
                        livesRestore = timeCurrent;
                    }

                    // The restore countdown starts at the later of the stored restore time and the
                    // level start.
                    var livesRestoreBegin = livesRestore > levelStarted
                        ? livesRestore
                        : levelStarted;

                    var livesRestoreNext = livesRestoreBegin.AddSeconds(lifeTimeRestoreSeconds);

                    // At full lives, with the next restore already in the past, no life is taken.
                    if (lives < livesMax || livesRestoreNext > timeCurrent)
                    {
                        // Losing the first life from full starts the restore timer. Example:
                        // levelStarted 12:00, restore 1800 s gives livesRestore 12:30.
                        if (lives == livesMax)
                        {
                            _playerData.livesRestore = livesRestoreBegin.AddSeconds(lifeTimeRestoreSeconds);
                        }

                        _playerData.lives--;
                    }
                }
                else
                {
                    FailWith(GameplayServiceErrorCodes.notEnoughLives,
                        $"Couldn't withdraw live: player has {_playerData.lives} lives",
                        lang.gameErrorNotEnoughLivesMsg);

                    return false;
                }
            }

            return true;
        }
    }
}
