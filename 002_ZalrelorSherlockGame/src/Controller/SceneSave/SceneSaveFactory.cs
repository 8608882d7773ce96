/*
 * Creates the objects that scene saving and script-based restoring work with: the save model, the
 * embedded script APIs and the script runner. The constructor takes the controllers and factories
 * that a restore-location API needs. Each CreateRestoreLocationApi call passes them, together with
 * the location uid, to a new EmbeddedScriptRestoreLocationApi. The change-location API comes from
 * the dependency injection container instead, and the runner is built from script code plus the
 * API factory given by the caller.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class SceneSaveFactory : FactoryByDependencyInjection, ISceneSaveFactory
    {
        private ICharacterController _characterController;
        private ISceneViewController _sceneViewController;
        private IAnimationController _animationController;
        private ICameraController _cameraController;
        private ICommonTaskFactory _commonTaskFactory;
        private IAnimationModelFactory _animationModelFactory;

        public SceneSaveFactory([NotNull] IDependencyInjection dependencyInjection,
                                ICharacterController characterController,
                                ISceneViewController sceneViewController,
                                IAnimationController animationController,
                                ICameraController cameraController,
                                ICommonTaskFactory commonTaskFactory,
                                IAnimationModelFactory animationModelFactory) : base(dependencyInjection)
        {
            if (characterController == null) throw new ArgumentNullException("characterController");
            if (sceneViewController == null) throw new ArgumentNullException("sceneViewController");
            if (animationController == null) throw new ArgumentNullException("animationController");
            if (cameraController == null) throw new ArgumentNullException("cameraController");
            if (commonTaskFactory == null) throw new ArgumentNullException("commonTaskFactory");
            if (animationModelFactory == null) throw new ArgumentNullException("animationModelFactory");

            _characterController = characterController;
            _sceneViewController = sceneViewController;
            _animationController = animationController;
            _cameraController = cameraController;
            _commonTaskFactory = commonTaskFactory;
            _animationModelFactory = animationModelFactory;
        }

        /// <summary>
        /// Each call returns a new, separate model; SceneSaveController calls it once in Setup and
        /// owns the result.
        /// </summary>
        public ISceneSave CreateModel()
        {
            return new Model.SceneSave.SceneSave();
        }

        /// <summary>
        /// Builds a new API on each call, owned by the caller; RestoreSceneByScriptTask
        /// force-disposes the one it creates.
        /// </summary>
        public IEmbeddedScriptRestoreLocationApi CreateRestoreLocationApi([NotNull]string locationUid)
        {
            return new EmbeddedScriptRestoreLocationApi(_characterController, _sceneViewController, _animationController,
                                                        _cameraController, _commonTaskFactory, _animationModelFactory,
                                                        locationUid);
        }

        public IEmbeddedScriptPrepareLocationApi CreateEmbeddedScriptChangeLocationApi()
        {
            // Resolved from the container rather than built here, so its lifetime follows the
            // container's registration.
            return Resolve<IEmbeddedScriptPrepareLocationApi>();
        }

        public IEmbeddedScriptRunner CreateRunner(IEmbeddedScriptApiFactory scriptApiFactory, String scriptCode)
        {
            // The runner is initialized before it is returned, so callers can call script
            // functions on it right away, as RestoreSceneByScriptTask does.
            var runner = new EmbeddedScriptRunner(scriptCode, scriptApiFactory);
            runner.Init();

            return runner;
        }

        protected override void DoManagedDispose()
        {
            // The stored controllers and factories are only released, not disposed; this factory
            // does not own them.
            _characterController = null;
            _sceneViewController = null;
            _animationController = null;
            _cameraController = null;
            _commonTaskFactory = null;
            _animationModelFactory = null;
        }
    }
}
