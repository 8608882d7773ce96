/*
 * Records a log of player and game actions for each played level. GameStarted opens a new history
 * with the seed, level, revision and chosen boosters, and appends it to the list of games.
 * GameUpdate advances a frame counter, and every action method stamps its entry with the current
 * frame and adds it to the current game. GetHistory and LogHistory serialize only the most recent
 * game into a shared StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.History
{
    public class GameplayHistoryController : Controller, IGameplayHistoryController
    {
        /// <summary>
        /// Starts at -1 and is reset to -1 by GameStarted, so the first GameUpdate makes it 0.
        /// Actions recorded before any GameUpdate get frame -1.
        /// </summary>
        private int _frame = -1;
        /// <summary>
        /// The game that actions are added to. It is null until the first GameStarted, and
        /// AddAction expects it to be set.
        /// </summary>
        private GameplayGameHistory _game;
        /// <summary>
        /// Reused by GetHistory, which clears it on each call; only the returned string should be
        /// kept.
        /// </summary>
        private StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// Every game started on this controller, oldest first; _game is its last element.
        /// </summary>
        private List<GameplayGameHistory> _gamesHistory = new List<GameplayGameHistory>();

        private ITimeManager _timeManager;

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Gameplay; }
        }

        public void Setup(ITimeManager timeManager)
        {
            if (timeManager == null)
            {
                throw new ArgumentNullException("timeManager");
            }

            _timeManager = timeManager;

            SetupComplete();
        }

        /// <summary>
        /// Copying selectedBoosters into a new list keeps the recorded history separate from later
        /// changes to the collection in gameParams.
        /// </summary>
        public void GameStarted(IGameParams gameParams, int seed)
        {
            _frame = -1;
            var selectedBoosters = new List<BoosterType>();
            selectedBoosters.AddRange(gameParams.selectedBoosters);
            _gamesHistory.Add(_game = new GameplayGameHistory()
            {
                seed = seed,
                level = gameParams.levelNum,
                levelRevision = gameParams.revision,
                selectedBoosters = selectedBoosters
            });
        }

        public void GameUpdate()
        {
            _frame++;
        }

        /// <summary>
        /// Rejects None and undefined booster types before recording; the position is stored as the
        /// action source.
        /// </summary>
        public void BoosterApplied(BoosterType boosterType, Position position)
        {
            if (!Enum.IsDefined(typeof(BoosterType), boosterType) ||
                boosterType == BoosterType.None)
            {
                throw new InvalidEnumArgumentException("boosterType", (int)boosterType, typeof(BoosterType));
            }

            AddAction(new GameplayGameHistoryAction()
            {
                boosterType = boosterType,
                source = position,
                type = GameplayGameHistoryActionType.BoosterApplied
            });
        }

        public void ComboActivated(Position position)
        {
            AddAction(new GameplayGameHistoryAction()
            {
                source = position,
                type = GameplayGameHistoryActionType.ComboActivated
            });
        }

        /// <summary>
        /// Both positions are recorded as given, with no check that they are neighbours.
        /// </summary>
        public void SwapApplied(Position sourcePosition, Position targetPosition)
        {
            AddAction(new GameplayGameHistoryAction()
            {
                type = GameplayGameHistoryActionType.SwapApplied,
                source = sourcePosition,
                target = targetPosition
            });
        }

        public void OutOfMovesLeft()
        {
            AddAction(new GameplayGameHistoryAction()
            {
                type = GameplayGameHistoryActionType.OutOfMovesLeft
            });
        }

        /// <summary>
        /// The count goes into the generic data field, which BonusAdded also uses for its count.
        /// </summary>
        public void MovesAdded(int count)
        {
            AddAction(new GameplayGameHistoryAction()
            {
                type = GameplayGameHistoryActionType.MovesAdded,
                data = count
            });
        }

        /// <summary>
        /// Rejects None and undefined combo types; the combo type and count are stored together in
        /// one action.
        /// </summary>
        public void BonusAdded(ComboType type, int count)
        {
            if (!Enum.IsDefined(typeof(ComboType), type) ||
                type == ComboType.None)
            {
                throw new InvalidEnumArgumentException("type", (int)type, typeof(ComboType));
            }

            AddAction(new GameplayGameHistoryAction()
            {
                type = GameplayGameHistoryActionType.BonusAdded,
                comboType = type,
                data = count
            });
        }

        /// <summary>
        /// Nothing is logged when there is no game yet or the serializer wrote nothing.
        /// </summary>
        public void LogHistory()
        {
            string history = GetHistory();
            if (!string.IsNullOrEmpty(history))
            {
                ULog.Info("Game history: " + history);
            }
        }

        /// <summary>
        /// Returns an empty string before the first GameStarted.
        /// </summary>
        public string GetHistory()
        {
            var gameplayGameHistory = _game;
            var sb = _stringBuilder;
            sb.Clear();
            if (gameplayGameHistory != null)
            {
                GameplayGameHistoryHelper.Serialize(sb, gameplayGameHistory);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Clears the time manager, game list and string builder references; _game is left as it
        /// is.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _gamesHistory = null;
            _stringBuilder = null;
        }

        /// <summary>
        /// Stamps the action with the current frame counter before adding it to the current game's
        /// actions.
        /// </summary>
        private void AddAction(GameplayGameHistoryAction action)
        {
            action.frame = _frame;
            _game.actions.Add(action);
        }
    }
}
