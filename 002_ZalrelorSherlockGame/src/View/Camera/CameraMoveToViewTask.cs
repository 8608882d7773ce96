/*
 * Moves the camera entity to another scene view over a fixed time, optionally zooming at the same
 * time. DoExecute caches the location camera and iso world from the scene view, then lets the base
 * task call MoveToView. MoveToView picks the target position, clears the camera's target position,
 * and starts either a plain move or a parallel move and zoom as a child task. OnMoveCamera
 * restores the target position on the camera and succeeds, or fails carrying the child's error.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	using ICameraController = Zalrelor.Sherlock.Game.Controller.Camera.ICameraController;

	public class CameraMoveToViewTask : ViewMoveToAnotherViewTask
	{
		#region Private fields
		private ICameraController _cameraController;
		private ICommonTaskFactory _commonTaskFactory;

		private float _zoom;
		private float _zoomTimeSeconds;
		private ILocationCamera _camera;
		private IIsoWorld _world;
		private IIsoView _targetView;
		#endregion

		#region Init class
		public CameraMoveToViewTask(
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] ICameraController cameraController,
			[NotNull] ICommonTaskFactory commonTaskFactory) :
			base(sceneViewController)
		{
			if (cameraController == null)
				throw new ArgumentNullException(nameof(cameraController));

			if (commonTaskFactory == null)
				throw new ArgumentNullException(nameof(commonTaskFactory));

			_commonTaskFactory = commonTaskFactory;
			_cameraController = cameraController;
		}
		#endregion

		protected override string errorDomain => CameraErrorCode.domain;

		#region Setup
		/// <summary>
		/// A zoom of zero or less keeps the camera's current target zoom, and a negative
		/// zoomTimeSeconds makes the zoom reuse the move time.
		/// </summary>
		public virtual void Setup(
			[NotNull] string entityName,
			float timeSeconds,
			float zoom = 0,
			float zoomTimeSeconds = -1)
		{
			_zoom = zoom;
			_zoomTimeSeconds = zoomTimeSeconds;

			base.Setup("Camera",
					   entityName,
					   timeSeconds);
		}
		#endregion

		#region Clean up
		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();

			_cameraController = null;
			_commonTaskFactory = null;
			_camera = null;
			_targetView = null;
		}
		#endregion

		#region Execute
		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail()) return;

			_camera = _sceneViewController.view?.locationCamera;
			_world = _sceneViewController.view?.world;
			base.DoExecute();
		}

		protected override void MoveToView(
			IIsoMovable isoMovable, IIsoView targetView)
		{
			var zoom = _zoom;

			if (_camera != null && _world != null)
			{
				// Если текущий зум меньше целевого, рассчитываем
				// координаты после зума
				Vector2 targetPosition;
				// The move coordinates are computed for the new zoom only when zooming in;
				// otherwise they are computed without a zoom value.
				if (zoom > 0 && zoom > _camera.zoom)
				{
					targetPosition = _cameraController.GetMoveCoords(
						targetView.isoPosition, zoom);
				}
				else
				{
					targetPosition = _cameraController.GetMoveCoords(
						targetView.isoPosition);

					// Если ставим позицию просто так, то и зум не меняем
					if (zoom <= 0)
						zoom = _camera.targetZoom;
				}

				// Left cleared while the child task runs and set again in OnMoveCamera once it
				// ends.
				_camera.targetIsoPosition = null;

				_targetView = targetView;

				ITask<object> task;
				// Because zoom falls back to targetZoom when none was requested, this branch also
				// runs whenever targetZoom is positive, zooming to that same value.
				if (zoom > 0)
				{
					var screenPos = _world.IsoToScreen(targetPosition);

					// Example: Setup(name, 2, zoom: 1.5) leaves zoomTimeSeconds at -1, so the zoom
					// runs for 2 seconds like the move; with no requested zoom the move time is
					// used as well.
					var zoomTimeSeconds = _zoom > 0 && _zoomTimeSeconds >= 0
						? _zoomTimeSeconds
						: _timeSeconds;

					var tasks = _commonTaskFactory.CreateParallels();
					tasks.Add(_cameraController.CreateCameraMove(targetPosition,
						_timeSeconds), 1f);
					tasks.Add(_cameraController.CreateCameraZoom(zoom,
						zoomTimeSeconds, screenPos), 1f);

					task = tasks;
				}
				else
				{
					task = _cameraController.CreateCameraMove(targetPosition,
						_timeSeconds);
				}

				ExecuteChildTask(task, OnMoveCamera);
			}
			else
			{
				FailWith(CameraErrorCode.CAMERA_COMPONENT_NOT_FOUND,
					"Camera component is missing.",
					Lang.cameraErrorMoveFailedMsg);
			}
		}

		private void OnMoveCamera(ITaskResult<ITask<object>, object> taskResult)
		{
			// Ignores results that arrive after the task has left its working phase.
			if (!isWorkingPhase)
				return;

			if (_camera != null)
				_camera.targetIsoPosition = _targetView?.isoPosition;

			if (taskResult.error == null)
			{
				Succeed();
				return;
			}

			FailWith(CameraErrorCode.UNKNOWN, "Camera move failed",
				Lang.cameraErrorMoveFailedMsg, parentError: taskResult.error);
		}

		protected override IIsoMovable GetSceneMovableObject(
			ISceneView sceneView) =>
			sceneView.GetEntityBehaviour<ILocationCamera>(
				"Camera");

		#endregion
	}
}
