using System.Linq;
using MoonSharp.Interpreter;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class EmbeddedScriptTests
    {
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
            Assert.Equal(new object[] { "Sherlock", "door", 1f, true }, apiCalls[0].args);
            // The actions go into the sequence that the API got for this call.
            var sequences = Stand<IEmbeddedScriptApiFactory>.Of(apiFactory).calls.Select(c => c.args[0]).ToList();
            Assert.Same(task, sequences.Last());
            Assert.IsAssignableFrom<ITaskSequence<object>>(task);

            Assert.Throws<ScriptRuntimeException>(() => runner.Call("ApplyMission9Action9"));
        }
    }
}
