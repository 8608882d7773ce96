using System;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript {
	/// <summary>
	/// Runs a Lua scenario. The methods of the script API are global functions of the script, and
	/// the data types marked MoonSharpUserData are global types the script builds its data from
	/// (ChapterData.__new()). Each run gets its API from the factory with a fresh sequence: the
	/// script only queues actions, and the returned sequence plays them.
	/// </summary>
	public class EmbeddedScriptRunner : Disposable, IEmbeddedScriptRunner {
		[CanBeNull]
		private string _code;
		[CanBeNull]
		private IEmbeddedScriptApiFactory _apiFactory;
		[CanBeNull]
		private Script _script;

		public EmbeddedScriptRunner([NotNull] string code, [NotNull] IEmbeddedScriptApiFactory apiFactory) {
			if (code == null) throw new ArgumentNullException(nameof(code));
			if (apiFactory == null) throw new ArgumentNullException(nameof(apiFactory));

			this._code = code;
			this._apiFactory = apiFactory;
		}

		/// <summary>
		/// Runs the script body, which defines its functions; actions queued by the body itself go
		/// into the returned task.
		/// </summary>
		public ITask<object> Init() {
			if (this._script != null) throw new InvalidOperationException("Script runner is already initialized");

			var script = new Script();
			foreach (var type in typeof(ChapterData).Assembly.GetTypes()) {
				// The types are registered with MoonSharp at application start.
				if (type.IsDefined(typeof(MoonSharpUserDataAttribute), false) && UserData.IsTypeRegistered(type))
					script.Globals[type.Name] = UserData.CreateStatic(type);
			}

			this._script = script;
			return this.Run(() => script.DoString(this._code));
		}

		/// <summary>
		/// Throws ScriptRuntimeException when the script has no such function or the function fails.
		/// </summary>
		public ITask<object> Call(string funcName) {
			var function = this.GetFunction(funcName);
			return this.Run(() => this._script.Call(function));
		}

		public InvestigationData GetInvestigationData() {
			return this.CallForData<InvestigationData>(InvestigationESFuncNameGenerator.GetCreateInvestigation());
		}

		public ChapterData GetChapterData() {
			return this.CallForData<ChapterData>(InvestigationESFuncNameGenerator.GetCreateChapter());
		}

		protected override void DoManagedDispose() {
			this._script = null;
			this._apiFactory = null;
			this._code = null;
		}

		private ITask<object> Run([NotNull] Action scriptAction) {
			var sequence = new TaskSequence();
			var api = this._apiFactory.CreateApi(sequence);

			// The API methods are bound again for every run, so the script always talks to the API
			// of the sequence being filled.
			foreach (var method in typeof(IEmbeddedScriptApi).GetMethods()) {
				this._script.Globals[method.Name] = new MethodMemberDescriptor(method).GetCallbackFunction(this._script, api);
			}

			scriptAction();

			return sequence;
		}

		[NotNull]
		private TData CallForData<TData>([NotNull] string funcName) where TData : class {
			var result = this._script.Call(this.GetFunction(funcName)).ToObject<TData>();
			if (result == null) throw new ScriptRuntimeException($"Function {funcName} returned no {typeof(TData).Name}");

			return result;
		}

		private DynValue GetFunction(string funcName) {
			if (string.IsNullOrEmpty(funcName)) throw new ArgumentNullOrEmptyException(nameof(funcName), funcName);
			if (this._script == null) throw new InvalidOperationException("Script runner hasn't been initialized yet");

			var function = this._script.Globals.Get(funcName);
			if (function.Type != DataType.Function) throw new ScriptRuntimeException($"Function {funcName} not found in script");

			return function;
		}
	}
}
