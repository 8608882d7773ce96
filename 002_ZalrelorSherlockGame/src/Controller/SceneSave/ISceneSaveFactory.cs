/*
 * Declares a factory for scene saving: it builds an empty save model, embedded-script APIs for
 * restoring a named location or changing location, and a runner for script code.
 */
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
	public interface ISceneSaveFactory : IFactory
	{
		[NotNull]
		ISceneSave CreateModel();

		[NotNull]
		IEmbeddedScriptRestoreLocationApi CreateRestoreLocationApi(
			string locationUid);

		[NotNull]
		IEmbeddedScriptPrepareLocationApi CreateEmbeddedScriptChangeLocationApi();

		[NotNull]
		IEmbeddedScriptRunner CreateRunner(
			[NotNull] IEmbeddedScriptApiFactory scriptApiFactory, [NotNull] string scriptCode);
	}
}
