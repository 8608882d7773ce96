using System;
using System.Linq;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;

namespace Sherlock.Tests.Controller
{
    public class LivesTests
    {
        [Fact]
        public void SpentLivesComeBackOverTime()
        {
            // A clock the test moves by hand; a timer starts ticking when it is added.
            var now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            var timeManager = Fake<ITimeManager>.New();
            timeManager.Returns["get_currentTime"] = _ => now;
            timeManager.Returns["get_currentTimeMilliseconds"] = _ => new DateTimeOffset(now).ToUnixTimeMilliseconds();
            timeManager.Returns["AddTimer"] = args =>
            {
                ((ITimeUpdatable)args[0]).Added(new DateTimeOffset(now).ToUnixTimeMilliseconds());
                return null;
            };
            var timeController = new TimeController();
            timeController.Setup(timeManager.Object, new TimeFactory(timeManager.Object));

            var options = Fake<IOptions>.New().Returning("get_livesMax", 5).Returning("get_lifeTimeRestoreSeconds", 1800);
            var push = Fake<IPushNotificationController>.New();
            var livesController = new LivesController();
            livesController.Setup(Fake<IWindowController>.New().Object, Fake<IAudioController>.New().Object,
                Fake<IOptionsController>.New().Returning("get_options", options.Object).Object, timeController,
                Fake<IPurchaseController>.New().Object, Fake<IAnalyticsController>.New().Object, push.Object,
                Fake<ILivesTaskFactory>.New().Object, Fake<ILivesFactory>.New().Object);

            var lives = new PlayerLives(timeManager.Object, timeController, options.Object) { count = 5 };
            livesController.lives = lives;

            livesController.SpendLives(2, ItemSpendContext.LevelFailed);

            Assert.Equal(3, lives.count);
            Assert.True(lives.isRestoring);
            // The running timer brings one life, the second needs a full restore time more.
            var scheduled = push.Calls.Last(c => c.name == nameof(IPushNotificationController.ScheduleNotificationIfEnabled));
            Assert.Equal(3600, Convert.ToInt32(scheduled.args[3]));

            now = now.AddSeconds(3600);
            lives.restoreTimer.Complete();

            Assert.Equal(5, lives.count);
            Assert.False(lives.isRestoring);
            Assert.Equal(nameof(IPushNotificationController.CancelScheduledNotification), push.Calls.Last().name);
        }
    }
}
