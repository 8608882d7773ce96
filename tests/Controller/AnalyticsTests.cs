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
            var dispatcher = Fake<IAnalyticsEventDispatcher>.New();
            var player = Fake<IPlayer>.New().Returning("get_level", 7);
            var chapter = Fake<IChapter>.New().Returning("get_season", (ushort)1).Returning("get_num", (ushort)2);
            using (var controller = new AnalyticsController(dispatcher.Object))
            {
                controller.Setup(Fake<IPlayerController>.New().Returning("get_current", player.Object).Object,
                    Fake<IChapterContoller>.New().Returning("get_currentChapter", chapter.Object).Object,
                    Fake<IAnalyticsModelFactory>.New().Object, Fake<IAnalyticsTaskFactory>.New().Object);

                controller.SpentLives(2, ItemSpendContext.LevelFailed);
            }

            var spend = Assert.Single(dispatcher.Calls, c => c.name == nameof(IAnalyticsEventDispatcher.PlayerItemSpend));
            Assert.Equal(new object[] { PlayerItemType.Life, ItemSpendContext.LevelFailed, 2, 7, (ushort)1, (ushort)2, "Life", null },
                spend.args);
        }
    }
}
