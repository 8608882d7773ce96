/*
 * Records analytics for the player's item economy. Each public spend or acquire method maps its
 * arguments to a PlayerItemType, a count and an optional item id. One of two private helpers then
 * adds the current player level, season and chapter and hands the event to the dispatcher. The
 * constructor registers the dispatcher with SAnalytics, so static analytics calls work from
 * construction on. Setup must then supply the player and chapter controllers and both factories
 * before any item method is called, and disposal undoes the registration and releases everything.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public class AnalyticsController : Controller, IAnalyticsController
    {
        /// <summary>
        /// Disposed by DoManagedDispose, like the two factories that carry the same attribute; the
        /// two controllers are only released there.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IAnalyticsEventDispatcher _eventDispatcher;
        /// <summary>
        /// Read on every spend or acquire event to get the current player's level; null until
        /// Setup.
        /// </summary>
        private IPlayerController _playerController;
        /// <summary>
        /// Supplies the current chapter's season and number for every event; null until Setup.
        /// </summary>
        private IChapterContoller _chapterController;
        [DisposeMode(DisposeModeType.Required)]
        private IAnalyticsModelFactory _modelFactory;
        [DisposeMode(DisposeModeType.Required)]
        private IAnalyticsTaskFactory _taskFactory;

        /// <summary>
        /// Registers the dispatcher globally right away, so code using SAnalytics can send events
        /// even before Setup runs.
        /// </summary>
        public AnalyticsController([NotNull] IAnalyticsEventDispatcher eventDispatcher)
        {
            if (eventDispatcher == null)
            {
                throw new ArgumentNullException(nameof(eventDispatcher));
            }

            _eventDispatcher = eventDispatcher;
            // If a dispatcher was already registered, SAnalytics logs an error and this one
            // replaces it.
            SAnalytics.SetEventDispatcher(eventDispatcher);
        }

        protected override LogSection defaultLogSection => LogSection.Analytics;

        /// <summary>
        /// Every argument is checked before any is stored, so a null argument leaves the controller
        /// unchanged and not marked as set up.
        /// </summary>
        public void Setup(IPlayerController playerController,
                          IChapterContoller chapterController,
                          IAnalyticsModelFactory modelFactory,
                          IAnalyticsTaskFactory taskFactory)
        {
            if (playerController == null)
            {
                throw new ArgumentNullException(nameof(playerController));
            }

            if (chapterController == null)
            {
                throw new ArgumentNullException(nameof(chapterController));
            }

            if (modelFactory == null)
            {
                throw new ArgumentNullException(nameof(modelFactory));
            }

            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            _playerController = playerController;
            _chapterController = chapterController;
            _modelFactory = modelFactory;
            _taskFactory = taskFactory;

            SetupComplete();
        }

        public void SpentLives(int count, ItemSpendContext context)
        {
            PlayerItemSpend(PlayerItemType.Life, context, count);
        }

        public void AcquireLives(int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.Life, context, count);
        }

        /// <summary>
        /// The count slot carries seconds of unlimited lives rather than a number of items, e.g.
        /// 3600 for an hour.
        /// </summary>
        public void AcquireUnlimitedLives(int seconds, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.UnlimitedLives, context, seconds);
        }
        
        /// <summary>
        /// The booster type's enum name is sent as the item id, so spends of different boosters can
        /// be told apart; count is the number spent.
        /// </summary>
        public void SpentBooster(BoosterType type, int count, ItemSpendContext context)
        {
            PlayerItemSpend(PlayerItemType.Booster, context, count, itemId: type.ToString());
        }

        public void AcquireBooster(BoosterType type, int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.Booster, context, count, itemId: type.ToString());
        }

        public void SpentStars(int count, ItemSpendContext context)
        {
            PlayerItemSpend(PlayerItemType.Star, context, count);
        }

        public void AcquireStars(int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.Star, context, count);
        }

        public void SpentCoins(int count, ItemSpendContext context)
        {
            PlayerItemSpend(PlayerItemType.Coin, context, count);
        }

        public void AcquireCoins(int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.Coin, context, count);
        }

        public void AcquireAdditionalMoves(int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.AdditionalMoves, context, count);
        }

        public void AcquireGameComboBonus(ComboType type, int count, ItemAcquireContext context)
        {
            PlayerItemAcquire(PlayerItemType.GameComboBonus, context, count, itemId: type.ToString());
        }

        /// <summary>
        /// The item id joins both numbers with a colon, e.g. mission 3, action 2 gives "3:2"; count
        /// is fixed at 1 per speed-up.
        /// </summary>
        public void AcquireMissionActionSpeedUp(ushort missionNum, ushort actionIndex, ItemAcquireContext context)
        {
            var itemId = missionNum + ":" + actionIndex;
            PlayerItemAcquire(PlayerItemType.MissionActionSpeedUp, context, 1, itemId: itemId);
        }

        /// <summary>
        /// Clears the static dispatcher first, so SAnalytics accessors throw
        /// InvalidOperationException instead of reaching the dispatcher disposed below.
        /// </summary>
        protected override void DoManagedDispose()
        {
            SAnalytics.ResetEventDispatcher();

            // The controllers are only released, not disposed.
            _playerController = null;
            _chapterController = null;

            _eventDispatcher?.Dispose();
            _eventDispatcher = null;

            _modelFactory?.Dispose();
            _modelFactory = null;

            _taskFactory?.Dispose();
            _taskFactory = null;
        }

        /// <summary>
        /// Requires Setup to have run, as it reads both controllers. A missing player or chapter is
        /// reported as 0 for level, season and chapter, and a null itemId falls back to the item
        /// type name. For example, SpentCoins(5, ctx) with no current chapter sends count 5, season
        /// 0, chapter 0 and itemId "Coin".
        /// </summary>
        private void PlayerItemSpend(PlayerItemType type,
                                   ItemSpendContext context,
                                   int count,
                                   string itemId = null,
                                   string transactionId = null)
        {
            IChapter chapter = _chapterController.currentChapter;
            Zalrelor.Sherlock.Game.Model.Player.IPlayer player = _playerController.current;
            _eventDispatcher.PlayerItemSpend(type,
                                             context,
                                             count,
                                             levelNum: player?.level ?? 0,
                                             season: chapter?.season ?? 0,
                                             chapter: chapter?.num ?? 0,
                                             itemId: itemId ?? type.ToString(),
                                             transactionId: transactionId);
        }

        /// <summary>
        /// Mirrors PlayerItemSpend, with the same defaults for a missing player, chapter or item
        /// id, but sends an acquire event. For example, AcquireMissionActionSpeedUp(3, 2, ctx) at
        /// player level 12 sends count 1, levelNum 12 and itemId "3:2".
        /// </summary>
        private void PlayerItemAcquire(PlayerItemType type,
                                     ItemAcquireContext context,
                                     int count,
                                     string itemId = null,
                                     string transactionId = null)
        {
            IChapter chapter = _chapterController.currentChapter;
            Zalrelor.Sherlock.Game.Model.Player.IPlayer player = _playerController.current;
            _eventDispatcher.PlayerItemAcquire(type,
                                               context,
                                               count,
                                               levelNum: player?.level ?? 0,
                                               season: chapter?.season ?? 0,
                                               chapter: chapter?.num ?? 0,
                                               itemId: itemId ?? type.ToString(),
                                               transactionId: transactionId);
        }
    }
}
