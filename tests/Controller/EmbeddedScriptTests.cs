/*
 * Tests that run the embedded Lua scripting through the game's own controllers and tasks.
 * Interfaces are replaced by Stand objects, and the assertions read the calls those stands
 * recorded. One test calls script functions against a recorded API. One feeds a script that cannot
 * be parsed into chapter preparation. One replays collected script calls to restore a scene and
 * checks the camera calls that result.
 */
using System.Linq;
using MoonSharp.Interpreter;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class EmbeddedScriptTests
    {
        /// <summary>A task done at once with the given result, as a loading or a collection that is over.</summary>
        private sealed class DoneTask<T> : Task<T>
        {
            /// <summary>
            /// The value handed to Succeed; the task keeps it for every run.
            /// </summary>
            private readonly T _result;

            public DoneTask(T result) => _result = result;

            /// <summary>
            /// Succeeding inside DoExecute means no frame or update is needed for the task to
            /// finish, which the preparation test relies on when it reads its result straight after
            /// Execute.
            /// </summary>
            protected override void DoExecute() => Succeed(_result);

            protected override void DoInterrupt() { }

            protected override void DoManagedDispose() { }
        }

        [Fact]
        public void ScriptFunctionsDriveTheApiAndAMissingOneFails()
        {
            // The factory stand answers CreateApi with this API stand, so the API calls made by
            // the script land on one recorded object.
            var api = Stand<IEmbeddedScriptApi>.New();
            var apiFactory = Stand<IEmbeddedScriptApiFactory>.New(("CreateApi", api));
            var controller = new EmbeddedScriptController();
            controller.Setup(apiFactory);

            // The script defines a single global function, so calling any other name is what the
            // last assertion checks.
            var runner = controller.CreateRunner(@"
function ApplyMission1Action0()
    Walk('Sherlock', 'door')
    Say('Sherlock', 'calm', 'text_key')
end");
            // As the chapter preparation does, the runner is initialized before its functions are called.
            runner.Init();
            // Call runs the Lua function straight away: the Walk and Say calls are asserted before
            // the returned task is ever executed.
            var task = runner.Call("ApplyMission1Action0");

            var apiCalls = Stand<IEmbeddedScriptApi>.Of(api).calls;
            Assert.Equal(new[] { "Walk", "Say" }, apiCalls.Select(c => c.name));
            // The script passes Walk only two arguments, yet the API must receive four, so the
            // test expects 1f and true to be supplied on the way from Lua to the API.
            Assert.Equal(new object[] { "Sherlock", "door", 1f, true }, apiCalls[0].args);
            // The actions go into the sequence that the API got for this call.
            var sequences = Stand<IEmbeddedScriptApiFactory>.Of(apiFactory).calls.Select(c => c.args[0]).ToList();
            // Each CreateApi call's first argument is a sequence, and the latest one must be the
            // very task Call returned, so the API the actions go through belongs to that call.
            Assert.Same(task, sequences.Last());
            Assert.IsAssignableFrom<ITaskSequence<object>>(task);

            // An undefined function makes MoonSharp raise a ScriptRuntimeException rather than
            // return an empty task.
            Assert.Throws<ScriptRuntimeException>(() => runner.Call("ApplyMission9Action9"));
        }

        [Fact]
        public void AChapterWhoseScriptCannotInitializeFailsToPrepare()
        {
            // LocalizationManager.instance is static and shared across tests, so it is set only
            // when no earlier test has set it.
            if (LocalizationManager.instance == null) LocalizationManager.SetLocalizationManager(new LocalizationManager());
            var controller = new EmbeddedScriptController();
            controller.Setup(Stand<IEmbeddedScriptApiFactory>.New());
            // The unclosed parameter list cannot be parsed, yet CreateRunner still returns a
            // runner; the failure is left for initialization.
            var runner = controller.CreateRunner("function ApplyMission1Action0(");
            // The script load answers at once with that runner, and the chapter is reported as
            // localized, so neither of these is what makes preparation fail.
            var investigations = Stand<IInvestigationController>.New(
                ("CreateInvestigationScriptsLoad", new DoneTask<IEmbeddedScriptRunner>(runner)));
            var localizations = Stand<ILocalizationController>.New(("HasChapterLocalization", true));

            var prepare = new PrepareLoadChapterTask(investigations, localizations);
            prepare.Setup(new SeasonChapter(1, 1));
            ITaskResult<ITask<IEmbeddedScriptRunner>, IEmbeddedScriptRunner> result = null;
            prepare.Execute(r => result = r);

            // The failure comes back as an error in the chapter error domain, not as an exception
            // thrown out of Execute.
            Assert.Equal(ChapterErrorCode.domain, result.error.domain);
        }

        [Fact]
        public void ARestoredLocationKeepsTheZoomThatALaterMoveCameraWithoutOneLeaves()
        {
            var camera = Stand<ICameraController>.New();
            // A real SceneSaveFactory and CommonTaskFactory, so the camera tasks built during
            // restore are requested from the camera stand whose calls are checked.
            var sceneSaveFactory = new SceneSaveFactory(Stand<IDependencyInjection>.New(), Stand<ICharacterController>.New(),
                Stand<ISceneViewController>.New(), Stand<IAnimationController>.New(), camera, new CommonTaskFactory(),
                Stand<IAnimationModelFactory>.New());
            // The script together with the names of functions called during play; restoring
            // replays those calls.
            var collected = new InvestigationScriptRestoreCallsData
            {
                script = @"
function ApplyMission1Action0()
    ChangeLocation('street')
    ZoomCamera(1.5, 1)
    MoveCamera('door', 1)
end",
                calls = new[] { "ApplyMission1Action0" }
            };
            var sceneSaveTasks = Stand<ISceneSaveTaskFactory>.New(
                ("CreateCollectScriptCallsByInvestigationProceed", new DoneTask<InvestigationScriptRestoreCallsData>(collected)));
            // The get_ names answer property getters: the investigation is in progress and already
            // at street, the location the script changes to.
            var investigation = Stand<IInvestigation>.New(
                ("get_currentLocation", Stand<ILocation>.New(("get_uid", "street"))), ("get_state", InvestigationState.InProgress));

            var restore = new RestoreSceneByScriptTask(Stand<IUpdateManager>.New(), sceneSaveTasks, sceneSaveFactory);
            restore.Setup(investigation);
            restore.Execute(r => { });

            // As in play, the move without a zoom keeps the zoom set before it, so the restored camera ends at 1.5.
            var cameraCalls = Stand<ICameraController>.Of(camera).calls;
            // Only the move and the zoom reach the camera, the move first, and the zoom's first
            // argument is the 1.5 the script set.
            Assert.Equal(new[] { "CreateCameraMoveToView", "CreateCameraZoom" }, cameraCalls.Select(c => c.name));
            Assert.Equal(1.5f, cameraCalls[1].args[0]);
        }
    }
}
