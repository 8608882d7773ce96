/*
 * Builds camera tasks. Each method resolves its task type from the dependency injection container,
 * passes the parameters to the task's Setup and returns the task without running it. Arguments are
 * checked here before resolving. The move-to-view entity name must be non-empty, move durations
 * must not be negative, and the speed multiplier must be positive. The zoom task's parameters are
 * not checked. The factory holds no state of its own, so its dispose has nothing to release.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Camera
{
    public class CameraViewTaskFactory : FactoryByDependencyInjection, ICameraViewTaskFactory
    {
        public CameraViewTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        /// <summary>
        /// A zero duration is accepted, since only negative values are rejected. zoom and
        /// zoomTimeSeconds are passed on unchecked.
        /// </summary>
        public ITask<object> CreateMoveToView(
            string entityName, float timeSeconds, float zoom = 0, float zoomTimeSeconds = 0f)
        {
            if (string.IsNullOrEmpty(entityName))
                throw new ArgumentNullOrEmptyException(nameof(entityName), entityName);
            if (timeSeconds < 0)
                throw new ArgumentException("timeSeconds less than zero.", nameof(timeSeconds));

            var task = this.Resolve<CameraMoveToViewTask>();
            task.Setup(entityName, timeSeconds, zoom, zoomTimeSeconds);
            return task;
        }

        public ITask<object> CreateMove(Vector3 position, float timeSeconds)
        {
            if (timeSeconds < 0)
                throw new ArgumentException("timeSeconds less than zero.", nameof(timeSeconds));

            var task = this.Resolve<CameraMoveTask>();
            task.Setup(position, timeSeconds);
            return task;
        }

        /// <summary>
        /// zoom, timeSeconds and targetPosition go to the task without any range checks. A null
        /// targetPosition is passed through as null.
        /// </summary>
        public ITask<object> CreateCameraZoom(float zoom, float timeSeconds, Vector3? targetPosition = null)
        {
            var task = this.Resolve<CameraZoomTask>();
            task.Setup(zoom, timeSeconds, targetPosition);
            return task;
        }

        /// <summary>
        /// A speed multiplier of zero is rejected along with negative ones. entityName goes to the
        /// task without a check.
        /// </summary>
        public ITask<object> CreateMoveToViewBySpeed(string entityName, float speedMultiply)
        {
            if (speedMultiply <= 0)
                throw new ArgumentException("speedMultiply less or equal zero.", nameof(speedMultiply));

            var task = this.Resolve<CameraMoveToViewBySpeedTask>();
            task.Setup(entityName, speedMultiply);
            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
