using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript {
	/// <summary>
	/// Makes script runners over the API factory given at setup.
	/// </summary>
	public class EmbeddedScriptController : Controller, IEmbeddedScriptController {
		private IEmbeddedScriptApiFactory _apiFactory;

		protected override LogSection defaultLogSection => LogSection.EmbeddedScript;

		public void Setup(IEmbeddedScriptApiFactory embeddedScriptApiFactory) {
			this._apiFactory = embeddedScriptApiFactory ?? throw new ArgumentNullException(nameof(embeddedScriptApiFactory));

			this.SetupComplete();
		}

		/// <summary>
		/// The returned task plays what the script code queues when run as a whole.
		/// </summary>
		public ITask<object> CreateRunScript(string scriptCode) {
			return new EmbeddedScriptRunner(scriptCode, this.GetApiFactory()).Init();
		}

		/// <summary>
		/// The runner is returned uninitialized: its user (the chapter preparation) calls Init.
		/// </summary>
		public IEmbeddedScriptRunner CreateRunner(string scriptCode) {
			return new EmbeddedScriptRunner(scriptCode, this.GetApiFactory());
		}

		protected override void DoManagedDispose() {
			this._apiFactory = null;
		}

		private IEmbeddedScriptApiFactory GetApiFactory() {
			if (!this.isSetupCompeted) throw new InvalidOperationException("EmbeddedScriptController hasn't been setup yet");

			return this._apiFactory;
		}
	}
}
