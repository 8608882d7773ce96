/*
 * Checks how LivesController and PlayerLives spend lives and bring them back over time, and how
 * StartLevelTask ends when no lives are left. FullLives builds a real TimeController over a time
 * manager double whose clock reads _now. A test moves time by changing _now and then completes the
 * restore timer by hand. The push notification double records calls, so the tests can check the
 * scheduled delay and its cancellation.
 */
using System;
using System.Linq;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class LivesTests
    {
        /// <summary>
        /// The only clock the doubles read. It changes only where a test adds seconds to it.
        /// </summary>
        private DateTime _now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Five lives of five, one back every 1800 s, on a clock (_now) the test moves by hand; a timer
        /// starts ticking when it is added.
        /// </summary>
        private (PlayerLives, LivesController) FullLives(IPushNotificationController push)
        {
            var timeManager = Stand<ITimeManager>.New();
            var timeAnswers = Stand<ITimeManager>.Of(timeManager).answers;
            // Answers are lambdas evaluated on each call, so a later change to _now shows up in
            // every read.
            timeAnswers["get_currentTime"] = _ => _now;
            timeAnswers["get_currentTimeMilliseconds"] = _ => new DateTimeOffset(_now).ToUnixTimeMilliseconds();
            // A timer starts at the moment it is added, at the current clock in milliseconds, with
            // no frame needed.
            timeAnswers["AddTimer"] = args =>
            {
                ((ITimeUpdatable)args[0]).Added(new DateTimeOffset(_now).ToUnixTimeMilliseconds());
                return null;
            };
            var timeController = new TimeController();
            timeController.Setup(timeManager, new TimeFactory(timeManager));

            var options = Stand<IOptions>.New(("get_livesMax", 5), ("get_lifeTimeRestoreSeconds", 1800));
            var livesController = new LivesController();
            livesController.Setup(Stand<IWindowController>.New(), Stand<IAudioController>.New(),
                Stand<IOptionsController>.New(("get_options", options)), timeController,
                Stand<IPurchaseController>.New(), Stand<IAnalyticsController>.New(), push,
                Stand<ILivesTaskFactory>.New(), Stand<ILivesFactory>.New());

            // Starts full, count 5 of livesMax 5, so the first spend is what starts the restore.
            var lives = new PlayerLives(timeManager, timeController, options) { count = 5 };
            // Assigned after Setup. The controller then spends from the same object the test
            // inspects.
            livesController.lives = lives;
            return (lives, livesController);
        }

        [Fact]
        public void SpentLivesComeBackOverTime()
        {
            var push = Stand<IPushNotificationController>.New();
            var pushCalls = Stand<IPushNotificationController>.Of(push).calls;
            var (lives, livesController) = FullLives(push);

            livesController.SpendLives(2, ItemSpendContext.LevelFailed);

            Assert.Equal(3, lives.count);
            Assert.True(lives.isRestoring);
            // The running timer brings one life, the second needs a full restore time more.
            var scheduled = pushCalls.Last(c => c.name == nameof(IPushNotificationController.ScheduleNotificationIfEnabled));
            // Traced: 2 lives spent at 1800 s each. The first returns when the running timer ends
            // at 1800 s, the second 1800 s after that, so the notification is set 3600 s ahead.
            // Convert copes with whatever numeric type the delay argument is boxed as.
            Assert.Equal(3600, Convert.ToInt32(scheduled.args[3]));

            _now = _now.AddSeconds(3600);
            // One completion after a full 3600 s brings back both lives. So the elapsed time, not
            // the number of completions, decides how many return.
            lives.restoreTimer.Complete();

            Assert.Equal(5, lives.count);
            Assert.False(lives.isRestoring);
            // Lives are full again, so the last push call cancels the pending restore
            // notification.
            Assert.Equal(nameof(IPushNotificationController.CancelScheduledNotification), pushCalls.Last().name);
        }

        /// <summary>
        /// With no lives the start of a level shows the lives window first; closed without a life gained,
        /// the start ends with no gameplay.
        /// </summary>
        [Fact]
        public void StartOfALevelWithNoLivesEndsWhenTheLivesWindowClosesWithoutALife()
        {
            // The player's lives double reports a count of zero.
            var player = Stand<IPlayer>.New(("get_lives", Stand<IPlayerLives>.New(("get_count", 0))));
            var livesController = Stand<ILivesController>.New();
            var task = new StartLevelTask(Stand<IGameController>.New(), livesController,
                Stand<IOptionsController>.New(("get_options", Stand<IOptions>.New(("get_maxLevel", 6)))),
                Stand<IUIController>.New(), Stand<IGameTaskFactory>.New());
            task.Setup(player, null);

            ITaskResult<ITask<IGameplay>, IGameplay> result = null;
            task.Execute(r => result = r);

            Assert.Contains(Stand<ILivesController>.Of(livesController).calls, c => c.name == nameof(ILivesController.CreateShowWindow));
            // The start ends with a result that has neither an error nor a gameplay: there is no
            // play, but nothing failed.
            Assert.NotNull(result);
            Assert.Null(result.error);
            Assert.Null(result.data);
        }

        [Fact]
        public void LivesSpentAfterAnUpdateWithoutARestoreTimeComeBackOverTime()
        {
            var (lives, livesController) = FullLives(Stand<IPushNotificationController>.New());
            livesController.SpendLives(1, ItemSpendContext.LevelFailed);

            // The player's data comes back with fewer lives and no restore time set.
            lives.Update(new LivesData(4, default(DateTime), default(DateTime)));
            // The update left no restore time, yet this spend must still start a restore.
            livesController.SpendLives(1, ItemSpendContext.LevelFailed);

            Assert.True(lives.isRestoring);
            _now = _now.AddSeconds(1800);
            lives.restoreTimer.Complete();

            // Traced: 5 spent to 4, the update keeps 4, spent to 3. One restore time of 1800 s
            // brings one life back, giving 4.
            Assert.Equal(4, lives.count);
        }
    }
}
