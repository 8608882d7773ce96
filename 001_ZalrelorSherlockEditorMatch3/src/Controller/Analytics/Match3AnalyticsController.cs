/*
 * Analytics controller in which every member has an empty body, so spending or acquiring lives,
 * boosters, stars, coins, moves, combo bonuses or speed-ups records nothing. Setup keeps none of
 * its arguments, and disposal has nothing to release.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Item;

namespace Zalrelor.Sherlock.Editor.Match3.Controller.Analytics
{
    public class Match3AnalyticsController : Game.Controller.Controller, IAnalyticsController
    {
        /// <summary>
        /// No log section is assigned to this controller.
        /// </summary>
        protected override LogSection defaultLogSection
        {
            get { return LogSection.None; }
        }

        protected override void DoManagedDispose()
        {
        }

        /// <summary>
        /// Takes the same dependencies as the game's analytics controller but stores none of them,
        /// so the other methods behave the same whether or not Setup was called.
        /// </summary>
        public void Setup(
            IPlayerController playerController,
            IChapterContoller chapterController,
            IAnalyticsModelFactory modelFactory,
            IAnalyticsTaskFactory taskFactory
        )
        {
        }

        /// <summary>
        /// Counts and contexts are not checked; negative or zero values are accepted and dropped
        /// like any other.
        /// </summary>
        public void SpentLives(int count, ItemSpendContext context)
        {
        }

        public void AcquireLives(int count, ItemAcquireContext context)
        {
        }

        public void AcquireUnlimitedLives(int seconds, ItemAcquireContext context)
        {
        }

        public void SpentBooster(BoosterType type, int count, ItemSpendContext context)
        {
        }

        public void AcquireBooster(BoosterType type, int count, ItemAcquireContext context)
        {
        }

        public void SpentStars(int count, ItemSpendContext context)
        {
        }

        public void AcquireStars(int count, ItemAcquireContext context)
        {
        }

        public void SpentCoins(int count, ItemSpendContext context)
        {
        }

        public void AcquireCoins(int count, ItemAcquireContext context)
        {
        }

        public void AcquireAdditionalMoves(int count, ItemAcquireContext context)
        {
        }

        /// <summary>
        /// The combo type is taken by its full name from the gameplay combo namespace and, like the
        /// count, is ignored.
        /// </summary>
        public void AcquireGameComboBonus(Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType type, int count, ItemAcquireContext context)
        {
        }

        /// <summary>
        /// Mission and action numbers are ignored as well.
        /// </summary>
        public void AcquireMissionActionSpeedUp(ushort missionNum, ushort actionIndex, ItemAcquireContext context)
        {
        }
    }
}
