/*
 * Declares camera control over the scene. Setup supplies the scene view controller and a camera
 * task factory. The controller then builds tasks that move, zoom, or move at a speed multiplier to
 * a named entity. It also checks whether an isometric view lies within the screen.
 */
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Camera
{
	public interface ICameraController : IController
    {
		void Setup([NotNull] ISceneViewController sceneViewController, [NotNull] ICameraViewTaskFactory cameraTaskFactory);

		/// <summary>
		/// По переданной координате узла сетки возвращает экранную координату.
		/// </summary>
		Vector2 GetMoveCoords(Vector2 coords, float zoom = 0);

		/// <summary>
		/// The defaults of zoom 0 and zoomTimeSeconds -1 are the same as in
		/// ICameraViewTaskFactory.CreateMoveToView.
		/// </summary>
		ITask<object> CreateCameraMoveToView(string entityName, float timeSeconds, float zoom = 0f, float zoomTimeSeconds = -1.0f);

		ITask<object> CreateCameraMove(Vector3 position, float timeSeconds);

		ITask<object> CreateCameraZoom(float zoom, float timeSeconds, Vector3? targetPosition = null);

		ITask<object> CreateCameraMoveToViewBySpeed(string entityName, float speedMultiply);

		bool IsViewInScreenRect(IIsoView view, float widthRatio = 0, float heightRatio = 0);
	}
}
