/*
 * Declares the factory methods that build camera tasks: moving to a named entity, moving to a
 * position, zooming, and moving to an entity at a speed multiplier. Their signatures match the
 * Create methods of ICameraController.
 */
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Camera
{
    public interface ICameraViewTaskFactory : IFactory
    {
		ITask<object> CreateMoveToView([NotNull] string entityName, float timeSeconds, float zoom = 0f, float zoomTimeSeconds = -1.0f);

		ITask<object> CreateMove(Vector3 position, float timeSeconds);

		ITask<object> CreateCameraZoom(float zoom, float timeSeconds, Vector3? targetPosition = null);

		ITask<object> CreateMoveToViewBySpeed(string entityName, float speedMultiply);
	}
}
