/*
 * Checks whether the player may start a game level and records the start. Setup takes the options
 * and the requested game parameters, and DoAddLoad registers a player load through the common task
 * factory. DoExecuteMethod checks the loaded player, the level limit and the player's lives in
 * that order, stopping at the first check that fails. When all checks pass, it builds a
 * PlayerGameData with the level, the start time and the chosen boosters. It then hands that object
 * to an insert of a start-game entry through ExecuteChildTaskAndComplete.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using GameError = Zalrelor.UnityCoreLib.Core.Error.Error;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteStartGame : SQLiteServiceMethodTask<PlayerGameData>
    {
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory;

        private IOptions _options;
        private IGameParams _gameParams;

        /// <summary>
        /// Built in DoExecuteMethod. SaveStartGameParamAndComplete gives its parameter to the
        /// insert and this field as the last argument; when called from DoExecuteMethod, both are
        /// the same object.
        /// </summary>
        private PlayerGameData _playerGameData;

        private LoadedData<PlayerData> _playerData;

        private ITimeManager _timeManager;

        public SQLiteStartGame(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
            [NotNull] ITimeManager timeManager) : base(controller,
            tableTaskFactory)
        {
            if (sqLiteCommonTaskFactory == null)
                throw new ArgumentNullException(
                    nameof(sqLiteCommonTaskFactory));
            if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));

            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
            _timeManager = timeManager;
        }

        public void Setup([NotNull] IOptions options, [NotNull] IGameParams gameParams)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (gameParams == null) throw new ArgumentNullException(nameof(gameParams));

            _options = options;
            _gameParams = gameParams;

            SetupComplete();
        }

        #region Реализация шаблонных методов

        protected override void DoAddLoad()
        {
            var task = _sqLiteCommonTaskFactory.CreateGetPlayer();

            // Kept so DoExecuteMethod can read the loaded player from _playerData.value.
            _playerData = AddLoadDataTask<PlayerData>(task);
        }

        protected override void DoExecuteMethod()
        {
            var player = _playerData.value;

            var maxLevel = _options.maxLevel;

            // Checked first because the lives check below dereferences player.
            if (player == null)
            {
                Fail(new GameError(ServiceErrorCode.domain,
                    ServerServiceErrorCodes.loadDataError,
                    "Player data has not been uploaded.",
                    Lang.serviceErrorLoadDataFailedMsg.ToString()), null);
                return;
            }

            // maxLevel is an inclusive upper bound. With maxLevel 10, level 10 may start and level
            // 11 fails.
            if (_gameParams.levelNum > maxLevel)
            {
                Fail(new GameError(ServiceErrorCode.domain,
                    GameplayServiceErrorCodes.tryToStartUnacessibleLevel,
                    "Attempted to launch unavailable level.",
                    Lang.gameErrorLevelUnavailableMsg.ToString()), null);
                return;
            }

            // Fails only when both conditions hold: infinite lives ended before now and no regular
            // lives remain. Lives of 0 with infLives still in the future, or lives of 1 with
            // infLives already past, both let the level start.
            if (player.infLives < _timeManager.currentTime && player.lives <= 0)
            {
                Fail(new GameError(
                    GameErrorCode.domain,
                    GameplayServiceErrorCodes.notEnoughLives,
                    "Not enough lives",
                    Lang.gameErrorNotEnoughLivesMsg.ToString()), null);
                return;
            }

            _playerGameData = new PlayerGameData
            {
                level = _gameParams.levelNum,
                levelStarted = _timeManager.currentTime,
            };

            var selectedBoosters = _gameParams.selectedBoosters;
            var boostersLen = selectedBoosters.Count;
            // Boosters are appended in list order. A comma goes before a booster only when the
            // string already differs from string.Empty, so appending 5 to "3" gives "3,5".
            for (int i = 0; i < boostersLen; i++)
            {
                if (_playerGameData.boosters != string.Empty)
                    _playerGameData.boosters += ",";
                _playerGameData.boosters += selectedBoosters[i].ToString();
            }

            SaveStartGameParamAndComplete(_playerGameData);
        }

        private void SaveStartGameParamAndComplete(
            [NotNull] PlayerGameData gameData)
        {
            // The saveError code and the save-failed messages are supplied for the case where the
            // insert task fails.
            ExecuteChildTaskAndComplete(
                tableTaskFactory.CreateInsertStartGameEntryTask(gameData),
                ServerServiceErrorCodes.saveError,
                "An error occurred while saving the player game data.",
                Lang.serviceErrorSaveDataFailedMsg, _playerGameData);
        }

        protected override void DoInterrupt()
        {
        }

        #endregion

        /// <summary>
        /// Clears the injected and setup references. _playerData and _playerGameData are left as
        /// they are.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _options = null;
            _gameParams = null;
            _timeManager = null;

            _sqLiteCommonTaskFactory = null;
        }
    }
}
