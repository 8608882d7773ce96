/*
 * Moves the camera entity to another scene view over a time derived from distance and speed rather
 * than a fixed time. Setup stores the speed multiplier and passes a zero time to the base task.
 * MoveToView then computes the duration from the distance and speed and records the target on the
 * location camera. It either runs a controller camera move as a child task or succeeds at once
 * when the target is within the minimum distance.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Camera;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	using ICameraController =
		Zalrelor.Sherlock.Game.Controller.Camera.ICameraController;

	public class CameraMoveToViewBySpeedTask : ViewMoveToAnotherViewTask
	{
		#region Private fields

		private ICameraController _cameraController;
		private float _speedMultiply = 1f;

		#endregion

		public CameraMoveToViewBySpeedTask(
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] ICameraController cameraController) :
			base(sceneViewController)
		{
			if (cameraController == null)
				throw new ArgumentNullException(nameof(cameraController));

			_cameraController = cameraController;
		}

		public void Setup(
			[NotNull] string entityName,
			float speedMultiply)
		{
			// A zero multiplier would make the speed zero and the division below give an infinite
			// duration, and a negative one would give NaN from the square root.
			if (speedMultiply <= 0)
				throw new ArgumentOutOfRangeException(
					nameof(speedMultiply),
					"speedMultiply less or equal zero.");

			_speedMultiply = speedMultiply;

			// Здесь def timeSeconds = 0, т.к. timeSeconds будет пересчитано в MoveToView
			base.Setup("Camera",
				entityName,
				0);
		}

		protected override void MoveToView(
			IIsoMovable isoMovable, IIsoView targetView)
		{
			var targetPosition = _cameraController
				.GetMoveCoords(targetView.isoPosition);
			var distance = Vector3.Distance(
				isoMovable.isoPosition, targetPosition);

			var locationCamera =
				_sceneViewController.view?.GetEntityBehaviour<ILocationCamera>(
					"Camera");

			if (locationCamera != null)
			{
				locationCamera.targetIsoPosition = targetView.isoPosition;
			}

			if (distance > CameraParams.MIN_MOVE_DISTANCE)
			{
				// Speed grows with the square root of the multiplier, so multiplying it by 4 only
				// doubles the speed and halves the duration.
				var moveSpeed = CameraParams.SPEED_COEFFICIENT *
				                (float) Math.Sqrt(CameraParams.DEFAULT_SPEED * _speedMultiply);

				_timeSeconds = distance / moveSpeed;

				ITask<object> cameraMoveTask =
					_cameraController.CreateCameraMove(targetPosition,
						_timeSeconds);

				ExecuteChildTaskAndComplete(cameraMoveTask);
			}
			else
			{
				Succeed();
			}
		}

		protected override IIsoMovable GetSceneMovableObject(
			ISceneView sceneView) =>
			sceneView.GetEntityBehaviour<ILocationCamera>(
				"Camera");

		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();

			_cameraController = null;
		}
	}
}
