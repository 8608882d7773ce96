using System.Linq;
using MoonSharp.Interpreter;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class EmbeddedScriptTests
    {
        /// <summary>The loading of a chapter's scripts, done at once with the given runner.</summary>
        private sealed class LoadedScriptsTask : Task<IEmbeddedScriptRunner>
        {
            private readonly IEmbeddedScriptRunner _runner;

            public LoadedScriptsTask(IEmbeddedScriptRunner runner) => _runner = runner;

            /// <summary>
            /// Succeeds as soon as it is executed, so the preparation below runs through
            /// synchronously.
            /// </summary>
            protected override void DoExecute() => Succeed(_runner);

            protected override void DoInterrupt() { }

            protected override void DoManagedDispose() { }
        }

        [Fact]
        public void ScriptFunctionsDriveTheApiAndAMissingOneFails()
        {
            var api = Stand<IEmbeddedScriptApi>.New();
            var apiFactory = Stand<IEmbeddedScriptApiFactory>.New(("CreateApi", api));
            var controller = new EmbeddedScriptController();
            controller.Setup(apiFactory);

            var runner = controller.CreateRunner(@"
function ApplyMission1Action0()
    Walk('Sherlock', 'door')
    Say('Sherlock', 'calm', 'text_key')
end");
            // As the chapter preparation does, the runner is initialized before its functions are called.
            runner.Init();
            var task = runner.Call("ApplyMission1Action0");

            var apiCalls = Stand<IEmbeddedScriptApi>.Of(api).calls;
            Assert.Equal(new[] { "Walk", "Say" }, apiCalls.Select(c => c.name));
            // The script passes two arguments; 1f and true come in for the other two.
            Assert.Equal(new object[] { "Sherlock", "door", 1f, true }, apiCalls[0].args);
            // The actions go into the sequence that the API got for this call.
            var sequences = Stand<IEmbeddedScriptApiFactory>.Of(apiFactory).calls.Select(c => c.args[0]).ToList();
            // The task returned by Call is the sequence last handed to CreateApi, so the API that
            // recorded the actions belongs to this call.
            Assert.Same(task, sequences.Last());
            Assert.IsAssignableFrom<ITaskSequence<object>>(task);

            // A function the script does not define throws instead of returning a task.
            Assert.Throws<ScriptRuntimeException>(() => runner.Call("ApplyMission9Action9"));
        }

        [Fact]
        public void AChapterWhoseScriptCannotInitializeFailsToPrepare()
        {
            // The localization instance is shared, so it is set only when nothing has set it yet.
            if (LocalizationManager.instance == null) LocalizationManager.SetLocalizationManager(new LocalizationManager());
            var controller = new EmbeddedScriptController();
            controller.Setup(Stand<IEmbeddedScriptApiFactory>.New());
            // Lua with a syntax error, so the runner cannot initialize.
            var runner = controller.CreateRunner("function ApplyMission1Action0(");
            var investigations = Stand<IInvestigationController>.New(
                ("CreateInvestigationScriptsLoad", new LoadedScriptsTask(runner)));
            // Localization is present, so the script is the only thing that can fail.
            var localizations = Stand<ILocalizationController>.New(("HasChapterLocalization", true));

            var prepare = new PrepareLoadChapterTask(investigations, localizations);
            prepare.Setup(new SeasonChapter(1, 1));
            ITaskResult<ITask<IEmbeddedScriptRunner>, IEmbeddedScriptRunner> result = null;
            prepare.Execute(r => result = r);

            // The failure comes back as a chapter error in the result, not as an exception.
            Assert.Equal(ChapterErrorCode.domain, result.error.domain);
        }
    }
}
