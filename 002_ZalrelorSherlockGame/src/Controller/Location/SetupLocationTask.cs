/*
 * Task that initializes the loaded scene through the scene view controller and succeeds in the
 * same call. It runs as the step after scene loading in a location change sequence.
 */
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zalrelor.Sherlock.Game.Controller.Location
{
	public class SetupLocationTask : Task<object>
	{
		private ISceneViewController _sceneViewController;

		public SetupLocationTask([NotNull] ISceneViewController sceneViewController)
		{
			if (sceneViewController == null)
				throw new ArgumentNullException("sceneViewController");

			this._sceneViewController = sceneViewController;
		}

		protected override void DoExecute()
		{
			// Succeed is reached only if InitScene returns; if InitScene throws, this method ends
			// without a result.
			_sceneViewController.InitScene();

			Succeed();
		}

        [ExcludeFromCodeCoverage]
		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_sceneViewController = null;
		}
	}
}
