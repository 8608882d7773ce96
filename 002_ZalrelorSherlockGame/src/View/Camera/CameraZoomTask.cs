/*
 * Animates the location camera's zoom to a requested value over a given time, using a coroutine
 * that lerps each frame with engine delta time. Setup stores the zoom, the duration and an
 * optional target position, and marks setup complete. When zooming in toward the camera's target
 * position, DoExecute may also start a child camera move. It then either applies the end zoom at
 * once for near-zero durations or starts the coroutine. Proceed succeeds when the time runs out,
 * and interrupt or dispose stop the coroutine.
 */
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	using Zalrelor.Sherlock.Game.Component;
	using Zalrelor.Sherlock.Game.Component.Manager;

	public class CameraZoomTask : ViewTask<object>
	{
		#region Private fields
		private ISceneViewController _sceneViewController;
		private ICameraController _cameraController;

		private float _zoom;
		private float _timeSeconds;
		private ILocationCamera _locationCamera;
		private ICoroutine _coroutine;
		private IEngineTimeManager _timeManager;

		private Vector3? _targetPosition;
		#endregion

		#region Init class
		public CameraZoomTask(
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] ICameraController cameraController,
			[NotNull] ICoroutineRunner coroutineRunner,
			IEngineTimeManager timeManager) :
			base(coroutineRunner)
		{
			if (sceneViewController == null)
				throw new ArgumentNullException(nameof(sceneViewController));

			if (cameraController == null)
				throw new ArgumentNullException(nameof(cameraController));

			if (coroutineRunner == null)
				throw new ArgumentNullException(nameof(coroutineRunner));

			if (timeManager == null)
				throw new ArgumentNullException(nameof(timeManager));

			_sceneViewController = sceneViewController;
			_cameraController = cameraController;
			_timeManager = timeManager;
		}
		#endregion

		protected override string errorDomain => CameraErrorCode.domain;

		protected override LogSection defaultLogSection => LogSection.Camera;

		#region Setup
		public void Setup(float zoom, float timeSeconds,
						  Vector3? targetPosition = null)
		{
			_zoom = zoom;
			_timeSeconds = timeSeconds;
			_targetPosition = targetPosition;

			SetupComplete();
		}
		#endregion

		#region Execute
		protected override void DoExecute()
		{
			_locationCamera = _sceneViewController.view?.locationCamera;

			if (_locationCamera != null)
			{
				Vector3? targetCameraPosition = _locationCamera.targetIsoPosition;

				Trace("Camera zoom to <" + _zoom + ">, targetPosition: "
					  + _targetPosition + "camera targetIsoPosition: "
					  + targetCameraPosition);

				// Если приближаем, поправим камеру под целевое положение
				if (_zoom > _locationCamera.zoom && targetCameraPosition != null)
				{
					var moveCoords = _cameraController
						.GetMoveCoords(targetCameraPosition.Value, _zoom);

					// Corrections of one unit or less are skipped.
					if (Vector2.Distance(moveCoords,
							_locationCamera.isoPosition) > 1)
					{
						Trace("Move camera to <" + moveCoords +
							  "> while zooming");
						ITask<object> task = _cameraController
							.CreateCameraMove(moveCoords, _timeSeconds);

						ExecuteChildTask(task, OnMoveCamera);
					}
				}

				// Durations at or below TOLERANCE skip the coroutine and apply the end zoom within
				// this same call.
				if (_timeSeconds <= TOLERANCE)
				{
					SetEndAndTargetZoom(GetEndZoom());
					Succeed();
					return;
				}

				_coroutine = StartCoroutine(Proceed());
			}
			else
			{
				var errorCode = CameraErrorCode.CAMERA_COMPONENT_NOT_FOUND;
				var errorDescription = "Camera component is missing.";

				// A missing scene view is reported with a more specific code than a missing
				// camera.
				if (_sceneViewController.view == null)
				{
					errorCode = CameraErrorCode.SCENE_VIEW_NOT_FOUND;
					errorDescription = "Scene view is missing.";
				}

				FailWith(errorCode, errorDescription, Lang.cameraErrorZoomFailedMsg);
			}
		}

		private void OnMoveCamera(ITaskResult<ITask<object>, object> taskResult)
		{
			if (taskResult.error != null)
				ULog.Error("Camera move failed! " + taskResult.error.description);
		}

		protected override void DoInterrupt()
		{
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
				_coroutine = null;
			}
		}

		protected override void DoManagedDispose()
		{
			_sceneViewController = null;
			_cameraController = null;
			_locationCamera = null;
			_timeManager = null;

			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
				_coroutine = null;
			}

			base.DoManagedDispose();
		}

		private IEnumerator Proceed()
		{
			var elapsedTime = 0f;
			var seconds = _timeSeconds;
			var startZoom = _locationCamera.zoom;
			var endZoom = GetEndZoom();

			// Target zoom is cleared for the animation and set again by SetEndAndTargetZoom only
			// if the end zoom ends up above the requested one.
			_locationCamera.targetZoom = 0;
			while (elapsedTime < seconds)
			{
				// Example: going from zoom 1 to 2 over 0.5 s, the zoom is 1.5 after 0.25 s; the
				// last frame can stop short of 2, so the end value is applied after the loop.
				_locationCamera.zoom =
					Mathf.Lerp(startZoom, endZoom, elapsedTime / seconds);
				elapsedTime += _timeManager.deltaTimeSeconds;
				yield return null;
			}

			SetEndAndTargetZoom(endZoom);

			_coroutine = null;

			Succeed();
		}

		/// <summary>
		/// When zooming out, the requested zoom goes through ZoomInsideMapBordersByTarget with the
		/// target position, or the camera position if none was given; zooming in uses the requested
		/// value as is.
		/// </summary>
		private float GetEndZoom()
		{
			if (_locationCamera.zoom > _zoom)
				return _locationCamera.ZoomInsideMapBordersByTarget(
					_targetPosition ?? _locationCamera.position, _zoom);

			return _zoom;
		}

		/// <summary>
		/// If the end zoom stays above the requested one, targetZoom keeps the requested value
		/// while zoom is set to the end value.
		/// </summary>
		private void SetEndAndTargetZoom(float endZoom)
		{
			if (endZoom > _zoom)
				_locationCamera.targetZoom = _zoom;
			_locationCamera.zoom = endZoom;
		}
		#endregion
	}
}
