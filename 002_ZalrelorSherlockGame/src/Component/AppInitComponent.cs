/*
 * Bootstraps the game when its first instance wakes: it creates GameObjects for the time, update,
 * application-state, coroutine, audio and video managers, binds them into a dependency container
 * together with the camera and game view from the serialized reference provider, and sets the
 * target frame rate. It then resolves the application controller, passes it these managers, the
 * container, three factories and the reference set, and runs it. A static field holds the instance
 * that did this, so other instances skip the work while that one exists. Disposal releases the
 * controller before the reference provider.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    [DisallowMultipleComponent]
    public class AppInitComponent : DisposableEntityBehaviour
    {
        /// <summary>
        /// Instance that ran initialization; cleared in OnDestroy, after which a new instance may
        /// initialize again.
        /// </summary>
        private static AppInitComponent _gameObject;
        
        #region Fields
        
        /// <summary>
        /// Its value supplies the camera and game view bindings and is handed whole to the
        /// controller's Setup.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private InitReferenceProviderField _referenceProvider = new InitReferenceProviderField();
        
        [DisposeMode(DisposeModeType.Required)]
        private IApplicationController _applicationController;
        
        #endregion

        #region Service logic

        public override string ToString() => "AppInitComponent{}";
        
        protected override void DoManagedDispose()
        {
            // The controller is released before the provider whose references it was given;
            // nulling each field makes a repeated call skip both.
            _applicationController?.Dispose();
            _applicationController = null;
            
            _referenceProvider?.Dispose();
            _referenceProvider = null;
        }

        #endregion

        #region Entity logic

        private void Awake()
        {
            if (_gameObject != null && _gameObject != this)
                return;
            _gameObject = this;

            var timeManager = new GameObject("TimeManager").AddComponent<UnityTimeManager>();
            var updateManager = new GameObject("UpdateManager").AddComponent<UnityUpdateManager>();
            var stateManager = new GameObject("AppStateManager").AddComponent<UnityApplicationStateManager>();
            var coroutineRunner = CreateCoroutineRunner();
            var audioManager = new GameObject("AudioManager").AddComponent<UnityAudioManager>();
            var videoManager = new GameObject("VideoManager").AddComponent<UnityVideoManager>();
            // All bindings are registered before SetupDependencies, and every Resolve below comes
            // after it.
            var di = new DependencyInjectionComponent();
            di.SetupContainers(new DependencyContainer());
            di.main.BindTo<IUpdateManager>(updateManager);
            di.main.BindTo<ITimeManager>(timeManager);
            di.main.BindTo<IApplicationStateManager>(stateManager);
            di.main.BindTo<IGameCamera>(_referenceProvider.value.gameCamera);
            di.main.BindTo<IGameView>(_referenceProvider.value.gameView);
            di.main.BindTo<ICoroutineRunner>(coroutineRunner);
            di.main.BindTo<IAudioManager>(audioManager);
            di.main.BindTo<IVideoManager>(videoManager);
            di.SetupDependencies();
            Application.targetFrameRate = Model.Application.ApplicationSettings.FPS;

            // Resolving only when no controller exists keeps Setup and Run from happening twice on
            // this instance.
            if (_applicationController == null)
            {
                _applicationController = di.main.Resolve<IApplicationController>();
                _applicationController.Setup(
                    updateManager,
                    timeManager,
                    audioManager,
                    videoManager,
                    stateManager,
                    this,
                    di,
                    di.main.Resolve<IApplicationModelFactory>(),
                    di.main.Resolve<IApplicationTaskFactory>(),
                    di.main.Resolve<ICommonTaskFactory>(),
                    coroutineRunner,
                    _referenceProvider.value);

                _applicationController.Run();
            }
        }

        private ICoroutineRunner CreateCoroutineRunner()
        {
            var go = new GameObject("CoroutineInvoker");

            return go.AddComponent<CoroutineRunnerComponent>();
        }

        private void OnDestroy()
        {
            if (_gameObject == this)
                _gameObject = null;
        }

        #endregion
    }
}
