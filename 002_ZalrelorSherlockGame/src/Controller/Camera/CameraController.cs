/*
 * Handles camera movement, zoom and visibility for the scene view. The move and zoom methods
 * forward their parameters to the camera task factory and return its tasks for the caller to run.
 * GetMoveCoords and IsViewInScreenRect work synchronously on the scene view's camera behaviour
 * named "Camera" and, for coordinates, on the view's iso world. Both throw
 * InvalidOperationException when what they need is missing. Setup stores the scene view controller
 * and the task factory. On dispose, the factory is disposed and the scene view reference is only
 * released.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Camera;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Camera
{
    public class CameraController : Controller, ICameraController
    {
        private ISceneViewController _sceneViewController;

        [DisposeMode(DisposeModeType.Required)]
        private ICameraViewTaskFactory _cameraViewTaskFactory;

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Camera;
            }
        }

        public void Setup(ISceneViewController sceneViewController,
                          ICameraViewTaskFactory cameraTaskFactory)
        {
            if (sceneViewController == null)
                throw new ArgumentNullException("sceneViewController");
            if (cameraTaskFactory == null)
                throw new ArgumentNullException("cameraTaskFactory");

            _sceneViewController = sceneViewController;
            _cameraViewTaskFactory = cameraTaskFactory;

            SetupComplete();
        }

        /// <summary>
        /// Converts the iso point to screen coordinates and asks the camera whether it crosses the
        /// map borders at the given zoom. If it does, the adjusted screen point is converted back
        /// to iso and cast to Vector2. Otherwise the input comes back unchanged.
        /// </summary>
        public Vector2 GetMoveCoords(Vector2 coords, float zoom = 0f)
        {
            // The `is not` pattern covers both a null view, through `?.`, and a missing or
            // mismatched behaviour.
            if (_sceneViewController.view?.GetEntityBehaviour<ILocationCamera>("Camera") is not ILocationCamera camera)
                throw new InvalidOperationException("CameraComponent not found");
            if (_sceneViewController.view?.world is not IIsoWorld world)
                throw new InvalidOperationException("IsoWorld not found");

            var screenCoords = world.IsoToScreen(coords);
            var isIntersection = camera.CheckIntersectionWithMapBorders(screenCoords, out var newScreenCoords, zoom);

            return isIntersection ? (Vector2)world.ScreenToIso(newScreenCoords) : coords;
        }

        /// <summary>
        /// The -1 default for zoomTimeSeconds is passed on explicitly, so the factory's own default
        /// never applies to calls made through this method.
        /// </summary>
        public ITask<object> CreateCameraMoveToView(string entityName, float timeSeconds, float zoom = 0f, float zoomTimeSeconds = -1f)
        {
            return _cameraViewTaskFactory.CreateMoveToView(entityName, timeSeconds, zoom, zoomTimeSeconds);
        }

        public ITask<object> CreateCameraMove(Vector3 position, float timeSeconds)
        {
            return _cameraViewTaskFactory.CreateMove(position, timeSeconds);
        }

        public ITask<object> CreateCameraZoom(float zoom, float timeSeconds, Vector3? targetPosition = null)
        {
            return _cameraViewTaskFactory.CreateCameraZoom(zoom, timeSeconds, targetPosition);
        }

        public ITask<object> CreateCameraMoveToViewBySpeed(string entityName, float speedMultiply)
        {
            return _cameraViewTaskFactory.CreateMoveToViewBySpeed(entityName, speedMultiply);
        }

        /// <summary>
        /// The width and height ratios are forwarded to the camera without any checks.
        /// </summary>
        public bool IsViewInScreenRect(IIsoView view, float widthRatio = 0f, float heightRatio = 0f)
        {
            if (_sceneViewController.view?.GetEntityBehaviour<ILocationCamera>("Camera") is not ILocationCamera camera)
                throw new InvalidOperationException("CameraComponent not found");

            return camera.IsViewInScreenRect(view, widthRatio, heightRatio);
        }

        #region IDisposable members
        /// <summary>
        /// Only the task factory is disposed. The scene view controller is just released.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _sceneViewController = null;

            _cameraViewTaskFactory?.Dispose();
            _cameraViewTaskFactory = null;
        }
        #endregion
    }
}
