/*
 * Creates the task objects that drive a character view: rotating, walking to a named move point,
 * moving along a list of positions, applying or resetting an animation, and showing the name-input
 * window. The scene view controller, coroutine runner and time manager are fixed at construction
 * and handed to the tasks that need them. The window task is resolved through the
 * dependency-injection base and then configured with Setup. The walk-to-point task gets this
 * factory itself and calls back into CreateCharacterMove and CreateRotation while it runs.
 * Disposal nulls the shared services, so creation calls made after it would pass or dereference
 * null.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.UI.Window.Input;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
    public class CharacterViewTaskFactory : FactoryByDependencyInjection,
                                            ICharacterViewTaskFactory
    {
        private ISceneViewController _sceneViewController;
        private ICoroutineRunner     _coroutineRunner;
        private IEngineTimeManager   _timeManager;

        /// <summary>
        /// All three services are required and checked here, each throwing ArgumentNullException;
        /// the injection container is handed straight to the base class.
        /// </summary>
        public CharacterViewTaskFactory(
            [NotNull] IDependencyInjection dependencyInjection,
            [NotNull] ISceneViewController sceneViewController,
            [NotNull] IEngineTimeManager   timeManager,
            [NotNull] ICoroutineRunner     coroutineRunner) : base(dependencyInjection)
        {
            if (sceneViewController == null)
            {
                throw new ArgumentNullException(nameof(sceneViewController));
            }

            if (timeManager == null)
            {
                throw new ArgumentNullException(nameof(timeManager));
            }

            if (coroutineRunner == null)
            {
                throw new ArgumentNullException(nameof(coroutineRunner));
            }

            _sceneViewController = sceneViewController;
            _coroutineRunner     = coroutineRunner;
            _timeManager         = timeManager;
        }

        /// <summary>
        /// Only the view is validated; the target rotation is a struct and is passed through
        /// unchanged.
        /// </summary>
        public ITask<object> CreateRotation(
            IIsoCharacterView view,
            Quaternion        toRotation)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            return new CharacterRotateTask(view, toRotation, _coroutineRunner);
        }

        /// <summary>
        /// Neither the character view nor the point is looked up here; the walk task resolves both
        /// when it executes. A missing point therefore surfaces as a task failure, not as an
        /// exception from this call, and speedMultiply is not range-checked here.
        /// </summary>
        public ITask<object> CreateWalkToPoint(
            ICharacter       character,
            string           pointUid,
            IEntityAnimation animation       = null,
            float            speedMultiply   = 1f,
            bool             isPlayAnimation = true)
        {
            if (character == null)
            {
                throw new ArgumentNullException(nameof(character));
            }

            if (string.IsNullOrEmpty(pointUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(pointUid), pointUid);
            }

            return new CharacterWalkToPointTask(this, character, _sceneViewController, pointUid, animation, speedMultiply, isPlayAnimation);
        }

        /// <summary>
        /// Unlike the walk task, this resolves the navigation component and iso world from the
        /// current scene view at creation time, so a missing scene setup throws
        /// InvalidOperationException to the caller instead of failing the task later. The positions
        /// array is not checked here.
        /// </summary>
        public ITask<object> CreateCharacterMove(
            Vector3[]         positions,
            IIsoCharacterView view,
            IEntityAnimation  animation       = null,
            float             speedMultiply   = 1f,
            bool              isPlayAnimation = true)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            var sceneView = _sceneViewController.view;

            // Because of the null-conditional, a missing scene view also leaves
            // navigationComponent null and is reported as "Navigation component not found". Past
            // this check sceneView is known to be non-null.
            var navigationComponent = sceneView?.GetEntityBehaviour<IIsoNavigationComponent>("SceneView");
            if (navigationComponent == null)
            {
                throw new InvalidOperationException("Navigation component not found.");
            }

            var world = sceneView.world;
            if (world == null)
            {
                throw new InvalidOperationException("Iso world component not found.");
            }

            return new CharacterMoveTask(_timeManager, positions, view, navigationComponent, world, _coroutineRunner, animation, speedMultiply, isPlayAnimation);
        }

        /// <summary>
        /// A fresh instance is resolved from the container on every call, and Setup must run before
        /// it is returned so the task has its player, window and cancel flag.
        /// </summary>
        public ITask<object> CreateShowCharacterInputNameWindow(IPlayer player, IUIInputNameWindow window, bool isCancellable)
        {
            if (player == null)
            {
                throw new ArgumentNullException(nameof(player));
            }

            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            var task = Resolve<ShowCharacterInputNameWindowTask>();
            task.Setup(player, window, isCancellable);

            return task;
        }

        /// <summary>
        /// The animation may be null; the task receives it as is and does its own handling.
        /// </summary>
        public ITask<object> CreateApplyAnim(ICharacter character, IEntityAnimation animation = null)
        {
            if (character == null)
            {
                throw new ArgumentNullException(nameof(character));
            }

            return new CharacterApplyAnimTask(_sceneViewController, character, animation);
        }

        public ITask<object> CreateResetAnim(ICharacter character)
        {
            if (character == null)
            {
                throw new ArgumentNullException(nameof(character));
            }

            return new CharacterResetAnimTask(_sceneViewController, character);
        }

        /// <summary>
        /// Dropping the service references releases them; the injection container is left to the
        /// base class.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _sceneViewController = null;
            _coroutineRunner = null;
            _timeManager = null;
        }
    }
}
