/*
 * Moves the scene entity named "Camera" to a position over a set time, using ViewMoveToTask's
 * timed movement with the target name fixed.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Scene;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	public class CameraMoveTask : ViewMoveToTask
	{
		public CameraMoveTask(ISceneViewController sceneViewController, IEngineTimeManager timeManager,
							ICoroutineRunner coroutineRunner)
			: base(sceneViewController, timeManager, coroutineRunner)
		{
		}

		public void Setup(Vector3 position, float timeSeconds)
		{
			this.Setup(position, "Camera", timeSeconds);
		}

		protected override IIsoMovable GetSceneMovableObject(ISceneView sceneView)
		{
			// Uses the same "Camera" key that Setup passes, so the named target and the object
			// fetched here agree.
			return sceneView.GetEntityBehaviour<ILocationCamera>("Camera");
		}
	}
}
