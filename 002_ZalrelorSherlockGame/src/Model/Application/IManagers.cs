using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Хелпер для получения менеджеров.
    /// </summary>
    public interface IManagers : IModel
    {
        /// <summary>
        /// Возвращает IResourceManager
        /// </summary>
        IResourceManager resourceManager { get; }

        /// <summary>
        /// Возвращает ISceneManager
        /// </summary>
        ISceneManager sceneManager { get; }

        /// <summary>
        /// Возвращает IWebRequestManager
        /// </summary>
        IWebRequestManager webRequestManager { get; }

        /// <summary>
        /// Возвращает IAsyncManager.
        /// </summary>
        IAsyncManager asyncManager { get; }

        /// <summary>
        /// Возвращает IDirectoryManager.
        /// </summary>
        IDirectoryManager directoryManager { get; }

        /// <summary>
        /// Возвращает IObjectManager.
        /// </summary>
        IObjectManager objectManager { get; }

        /// <summary>
        /// Возвращает IEngineTimeManager.
        /// </summary>
        IEngineTimeManager engineTimeManager { get; }

        /// <summary>
        /// Возвращает ITweenManager.
        /// </summary>
        ITweenManager tween { get; }

        /// <summary>
        /// Возвращает IGameplayAnimationManager.
        /// </summary>
        IGameplayAnimationManager gameplayAnimation { get; }

        /// <summary>
        /// Возвращает ISerializationManager.
        /// </summary>
        ISerializationManager serialization { get; }
    }
}
