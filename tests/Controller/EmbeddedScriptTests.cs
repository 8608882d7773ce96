using System.Linq;
using MoonSharp.Interpreter;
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
            var api = Fake<IEmbeddedScriptApi>.New();
            var apiFactory = Fake<IEmbeddedScriptApiFactory>.New().Returning("CreateApi", api.Object);
            var controller = new EmbeddedScriptController();
            controller.Setup(apiFactory.Object);

            var runner = controller.CreateRunner(@"
function ApplyMission1Action0()
    Walk('Sherlock', 'door')
    Say('Sherlock', 'calm', 'text_key')
end");
            var task = runner.Call("ApplyMission1Action0");

            Assert.Equal(new[] { "Walk", "Say" }, api.Calls.Select(c => c.name));
            Assert.Equal(new object[] { "Sherlock", "door", 1f, true }, api.Calls[0].args);
            // The actions go into the sequence that the API got for this call.
            var sequences = apiFactory.Calls.Select(c => c.args[0]).ToList();
            Assert.Same(task, sequences.Last());
            Assert.IsAssignableFrom<ITaskSequence<object>>(task);

            Assert.Throws<ScriptRuntimeException>(() => runner.Call("ApplyMission9Action9"));
        }
    }
}
