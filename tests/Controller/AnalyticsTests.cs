/*
 * Checks that spending lives through AnalyticsController sends one PlayerItemSpend event. The
 * event carries the item, context and count, together with the player's level and the current
 * chapter's season and number. The dispatcher double records each call with its arguments, and the
 * other doubles answer only the getters named here.
 */
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;

namespace Sherlock.Tests.Controller
{
    public class AnalyticsTests
    {
        [Fact]
        public void SpentItemsAreReportedWithPlayerLevelAndChapter()
        {
            var dispatcher = Stand<IAnalyticsEventDispatcher>.New();
            var player = Stand<IPlayer>.New(("get_level", 7));
            var chapter = Stand<IChapter>.New(("get_season", (ushort)1), ("get_num", (ushort)2));
            // The using block disposes the controller before the recorded calls are read.
            using (var controller = new AnalyticsController(dispatcher))
            {
                controller.Setup(Stand<IPlayerController>.New(("get_current", player)),
                    Stand<IChapterContoller>.New(("get_currentChapter", chapter)),
                    Stand<IAnalyticsModelFactory>.New(), Stand<IAnalyticsTaskFactory>.New());

                controller.SpentLives(2, ItemSpendContext.LevelFailed);
            }

            var spend = Assert.Single(Stand<IAnalyticsEventDispatcher>.Of(dispatcher).calls, c => c.name == nameof(IAnalyticsEventDispatcher.PlayerItemSpend));
            // Traced: 2 lives spent by a player of level 7 in season 1, chapter 2. The season and
            // number are given as ushort, because a boxed int 1 is not equal to a boxed ushort 1.
            Assert.Equal(new object[] { PlayerItemType.Life, ItemSpendContext.LevelFailed, 2, 7, (ushort)1, (ushort)2, "Life", null },
                spend.args);
        }
    }
}
