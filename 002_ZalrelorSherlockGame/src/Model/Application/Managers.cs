/*
 * Gathers the application's managers in one object that other code reads through the IManagers
 * getters. Each reference starts as null and stays null until its setter runs, so a getter read
 * before the factory has filled it returns null. The setters only overwrite their field: there is
 * no null check, and a second call simply replaces the first manager.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Managers, filled one by one by the application model factory. The managers come from the
    /// dependency container, which owns them, so disposing only drops the references.
    /// </summary>
    public class Managers : Model, IManagers
    {
        /// <summary>
        /// Backing fields, one per getter below. None is read or written anywhere in this class
        /// except by its getter, its setter and disposal.
        /// </summary>
        private IResourceManager _resourceManager;
        private ISceneManager _sceneManager;
        private IWebRequestManager _webRequestManager;
        private IAsyncManager _asyncManager;
        private IDirectoryManager _directoryManager;
        private IObjectManager _objectManager;
        private IEngineTimeManager _engineTimeManager;
        private ITweenManager _tween;
        private IGameplayAnimationManager _gameplayAnimation;
        private ISerializationManager _serialization;

        public IResourceManager resourceManager => _resourceManager;
        public ISceneManager sceneManager => _sceneManager;
        public IWebRequestManager webRequestManager => _webRequestManager;
        public IAsyncManager asyncManager => _asyncManager;
        public IDirectoryManager directoryManager => _directoryManager;
        public IObjectManager objectManager => _objectManager;
        public IEngineTimeManager engineTimeManager => _engineTimeManager;
        public ITweenManager tween => _tween;
        /// <summary>
        /// Filled by SetSkeletonAnimationManager, whose name does not match this property's name.
        /// </summary>
        public IGameplayAnimationManager gameplayAnimation => _gameplayAnimation;
        /// <summary>
        /// Filled by SetJsonManager, whose name does not match this property's name.
        /// </summary>
        public ISerializationManager serialization => _serialization;

        /// <summary>
        /// Passing null clears the manager again, and the getter then returns null.
        /// </summary>
        public void SetResourceManager(IResourceManager value) => _resourceManager = value;
        public void SetSceneManager(ISceneManager value) => _sceneManager = value;
        public void SetWebRequestManager(IWebRequestManager value) => _webRequestManager = value;
        public void SetAsyncManager(IAsyncManager value) => _asyncManager = value;
        public void SetDirectoryManager(IDirectoryManager value) => _directoryManager = value;
        public void SetObjectManager(IObjectManager value) => _objectManager = value;
        public void SetEngineTimeManager(IEngineTimeManager value) => _engineTimeManager = value;
        public void SetTweenManager(ITweenManager value) => _tween = value;

        /// <summary>
        /// The gameplay animation manager drives the skeleton animations.
        /// </summary>
        public void SetSkeletonAnimationManager(IGameplayAnimationManager value) => _gameplayAnimation = value;

        /// <summary>
        /// The serialization manager is the JSON manager.
        /// </summary>
        public void SetJsonManager(ISerializationManager value) => _serialization = value;

        /// <summary>
        /// Prints no manager state. The output is Managers{} whether or not any manager has been
        /// set.
        /// </summary>
        public override string ToString() => "Managers{}";

        /// <summary>
        /// Sets all ten fields to null, so every getter returns null afterwards. Nothing is called
        /// on the managers themselves.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _resourceManager = null;
            _sceneManager = null;
            _webRequestManager = null;
            _asyncManager = null;
            _directoryManager = null;
            _objectManager = null;
            _engineTimeManager = null;
            _tween = null;
            _gameplayAnimation = null;
            _serialization = null;
        }
    }
}
