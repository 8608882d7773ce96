/*
 * Checks how missions follow their actions, open when the missions they depend on are completed,
 * come back from saved progress and are capped in number. Each test builds missions of Simple
 * actions with the Mission helper and wraps them in an Investigation with the Investigation
 * helper. Then it drives the investigation through its state, the actions' Start and Complete
 * calls, or Update with saved data. The last test runs the shipped prologue script and takes the
 * mission whose first action is NextChapter. It runs StartNextChapterActionTask on that mission
 * and checks the calls recorded on the player and chapter controllers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;

namespace Sherlock.Tests.Service
{
    /// <summary>
    /// The rules of missions that the game service's saved progress rests on: a mission follows its
    /// actions, and missions open once those they depend on are completed.
    /// </summary>
    public class InvestigationTests
    {
        private static IMission Mission(ushort num, ushort[] dependencies, int actions)
        {
            var list = new IMissionAction[actions];
            for (var i = 0; i < actions; i++)
            {
                list[i] = new MissionAction(new TimeManager(new Zalrelor.Sherlock.Game.Component.Manager.Time.TimeProvider()), Stand<ITimerFactory>.New(),
                    MissionActionType.Simple);
            }

            return new Mission(num, "mission " + num, dependencies, list, 1);
        }

        /// <summary>
        /// Tests that don't check the cap pass 0 for maxMissionsAtOnce.
        /// </summary>
        private static Investigation Investigation(byte maxMissionsAtOnce, params IMission[] missions)
            => new Investigation(new TimeManager(new Zalrelor.Sherlock.Game.Component.Manager.Time.TimeProvider()), Stand<IChapter>.New(), missions,
                maxMissionsAtOnce);

        [Fact]
        public void CompletingLastActionCompletesMissionAndOpensThoseDependingOnIt()
        {
            // A chain: mission 1 has no dependencies, 2 waits on 1, 3 waits on 2.
            var first = Mission(1, new ushort[0], 2);
            var second = Mission(2, new ushort[] { 1 }, 1);
            var third = Mission(3, new ushort[] { 2 }, 1);
            var inv = Investigation(0, first, second, third);
            var announced = new List<IMission>();
            // Each announcement appends its batch, so the asserts below compare everything
            // announced so far.
            inv.UpdatedAvailableMissions += (sender, missions) => announced.AddRange(missions);

            // Going InProgress announces only mission 1; 2 and 3 still wait on unfinished
            // missions.
            inv.state = InvestigationState.InProgress;
            Assert.Equal(new[] { first }, announced);

            // Completing action 0 moves currentAction to action 1 but leaves the mission open.
            first.actions[0].Start();
            first.actions[0].Complete();
            Assert.Same(first.actions[1], first.currentAction);
            Assert.False(first.isCompleted);

            first.actions[1].Start();
            first.actions[1].Complete();
            Assert.True(first.isCompleted);
            Assert.Null(first.currentAction);
            // Finishing mission 1 announces 2 and only 2, since 3 still waits on mission 2.
            Assert.Equal(new[] { first, second }, announced);
            // A completed mission drops out of the available ones.
            Assert.Equal(new[] { second }, inv.GetAvailableMissions());
        }

        [Fact]
        public void SavedProgressRestoresCompletedMissionsAndCurrentAction()
        {
            // Mission 2 depends on 1 and has three actions, so a current action of 1 has one
            // action before it and one after.
            var first = Mission(1, new ushort[0], 1);
            var second = Mission(2, new ushort[] { 1 }, 3);
            var inv = Investigation(0, first, second);

            // Saved progress: mission 1 completed, mission 2 active at action index 1.
            inv.Update(new CurrentInvestigationData
            {
                currentState = InvestigationState.InProgress,
                completedMissions = new[] { 1 },
                activeMissions = new List<ActiveMissionData>
                {
                    new ActiveMissionData { num = 2, currentAction = 1, actionStarted = new System.DateTime(2020, 1, 1) }
                },
            });

            Assert.True(first.isCompleted);
            // Restoring marks the action before the current one completed, starts the current one
            // and leaves later ones unstarted.
            Assert.True(second.actions[0].isCompleted);
            Assert.Same(second.actions[1], second.currentAction);
            Assert.True(second.actions[1].isStarted);
            Assert.False(second.actions[2].isStarted);
            Assert.Equal(new[] { second }, inv.GetAvailableMissions());
        }

        [Fact]
        public void NoMoreMissionsAreAvailableThanAtOnceAllowed()
        {
            // Three missions with no dependencies under a cap of 2.
            var inv = Investigation(2, Mission(1, new ushort[0], 1), Mission(2, new ushort[0], 1), Mission(3, new ushort[0], 1));

            // Only missions 1 and 2 come back, in the order they were given; mission 3 is held
            // back by the cap.
            Assert.Equal(new ushort[] { 1, 2 }, inv.GetAvailableMissions().Select(m => m.num));
        }

        [Fact]
        public void ProloguesNextChapterMissionStartsWithoutAStarAsTheServiceMovesOnFromChapterZeroForFree()
        {
            // The shipped prologue's script, run as the start and the chapter's loading run it.
            new StartupInitializeESTask().Execute();
            // The script controller is set up before a runner is made from the chapter's script
            // text.
            var scripts = new EmbeddedScriptController();
            scripts.Setup(Stand<IEmbeddedScriptApiFactory>.New());
            var runner = scripts.CreateRunner(File.ReadAllText(ScriptFile("s01c00")));
            runner.Init();
            // Single throws unless the script defines exactly one mission whose first action is
            // NextChapter.
            var data = runner.GetInvestigationData().missions.Single(m => m.actions[0].type == MissionActionType.NextChapter);
            var action = new MissionAction(new TimeManager(new Zalrelor.Sherlock.Game.Component.Manager.Time.TimeProvider()),
                Stand<ITimerFactory>.New(), MissionActionType.NextChapter);
            // The mission keeps the script's number, dependencies and action cost, but its only
            // action is the NextChapter action built above.
            var mission = new Mission(data.num, "mission " + data.num, data.dependencies, new IMissionAction[] { action }, data.actionCost);
            var player = Stand<IPlayerController>.New();
            var chapters = Stand<IChapterContoller>.New();

            // The task runs with the mission in an Investigation of its own, cap 0, and the action
            // passed alongside.
            new StartNextChapterActionTask(Stand<IInputController>.New(), Stand<ISceneSaveController>.New(), player, chapters,
                Stand<IInvestigationTaskFactory>.New(), Stand<IGameService>.New(), Investigation(0, mission), mission, action).Execute();

            // No call to SpendStars was recorded on the player controller.
            Assert.DoesNotContain(Stand<IPlayerController>.Of(player).calls, c => c.name == nameof(IPlayerController.SpendStars));
            Assert.Contains(Stand<IChapterContoller>.Of(chapters).calls, c => c.name == nameof(IChapterContoller.CreateNextChapter));
        }

        /// <summary>
        /// CallerFilePath gives this source file's path, so the script is found relative to the
        /// test sources, not the working directory.
        /// </summary>
        private static string ScriptFile(string chapter, [CallerFilePath] string testFile = "") =>
            Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data", "StreamingAssets", "Scripts", chapter, "script.txt");
    }
}
