/*
 * Thin pass-through to Unity's static SceneManager and Object.FindObjectOfType. The scene load is
 * wrapped in UnityAsyncOperation, so callers poll isDone through IAsyncOperation.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Scenes of the engine's scene manager.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnitySceneManager : ISceneManager {
        public int sceneCount => SceneManager.sceneCount;

        public string GetActiveSceneName() {
            return SceneManager.GetActiveScene().name;
        }

        public TObjectType FindObjectOfType<TObjectType>() where TObjectType : Object {
            return Object.FindObjectOfType<TObjectType>();
        }

        public IAsyncOperation AsyncLoadScene(string sceneName, LoadSceneMode mode) {
            // mode chooses between Single, which replaces the loaded scenes, and Additive, which
            // loads alongside them.
            return new UnityAsyncOperation(SceneManager.LoadSceneAsync(sceneName, mode));
        }
    }
}
