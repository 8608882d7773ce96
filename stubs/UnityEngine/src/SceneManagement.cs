// Stands in for the Unity engine (UnityEngine.SceneManagement): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    /// <summary>A loaded scene. Scenes hold no content of their own here: a loaded scene starts empty.</summary>
    public struct Scene : IEquatable<Scene>
    {
        internal readonly int handleValue;

        internal Scene(int handle)
        {
            handleValue = handle;
        }

        public string name => SceneManager.Name(this);

        public static bool operator ==(Scene lhs, Scene rhs) => lhs.handleValue == rhs.handleValue;
        public static bool operator !=(Scene lhs, Scene rhs) => lhs.handleValue != rhs.handleValue;
        public bool Equals(Scene other) => handleValue == other.handleValue;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handleValue;
    }

    /// <summary>
    /// Loads scenes by name as empty scenes, or holding the blank root object that the scene's placeholder file
    /// names components for. A load (Single mode, the only one used) destroys the root
    /// objects of the loaded scenes (except those kept by DontDestroyOnLoad); it finishes in a later frame.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        private static readonly List<int> loadOrder = new List<int>();
        private static int _nextHandle = 1;
        private static Scene _active;
        private static Scene _dontDestroyOnLoad;

        public static event Action<Scene, Scene> activeSceneChanged;

        internal static string Name(Scene scene) => sceneNames.TryGetValue(scene.handleValue, out var name) ? name : null;

        private static Scene NewScene(string name, bool listed)
        {
            var scene = new Scene(_nextHandle++);
            sceneNames[scene.handleValue] = name;
            if (listed) loadOrder.Add(scene.handleValue);
            return scene;
        }

        private static void EnsureStarted()
        {
            if (_active.handleValue != 0) return;
            _active = NewScene("Main", true);
        }

        internal static Scene dontDestroyOnLoadScene
        {
            get
            {
                if (_dontDestroyOnLoad.handleValue == 0) _dontDestroyOnLoad = NewScene("DontDestroyOnLoad", false);
                return _dontDestroyOnLoad;
            }
        }

        public static int sceneCount
        {
            get
            {
                EnsureStarted();
                return loadOrder.Count;
            }
        }

        public static Scene GetActiveScene()
        {
            EnsureStarted();
            return _active;
        }

        private static string NameOf(string sceneName)
        {
            var name = sceneName ?? string.Empty;
            var slash = name.LastIndexOfAny(new[] { '/', '\\' });
            if (slash >= 0) name = name.Substring(slash + 1);
            if (name.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - 6);
            return name;
        }

        private static void Load(string sceneName)
        {
            EnsureStarted();
            var scene = NewScene(NameOf(sceneName), true);
            var old = _active;
            foreach (var handle in loadOrder.ToArray())
            {
                if (handle == scene.handleValue) continue;
                UnloadNow(new Scene(handle));
            }
            _active = scene;
            FillFromPlaceholder(scene);
            activeSceneChanged?.Invoke(old, scene);
        }

        /// <summary>
        /// The scene's placeholder file (in a loaded scene bundle, or in the data folder's Scenes folder) names the
        /// contents of the blank root object (named after the scene) that the scene holds, as Placeholders.cs says.
        /// </summary>
        private static void FillFromPlaceholder(Scene scene)
        {
            var (text, load) = AssetBundle.SceneText(scene.name);
            if (string.IsNullOrWhiteSpace(text)) return;
            var root = new GameObject(scene.name);
            root.MoveToScene(scene);
            Placeholders.Apply(root, text, load);
        }

        /// <summary>Loads the scene at once (Single mode).</summary>
        public static void LoadScene(string sceneName) => Load(sceneName);

        private static void UnloadNow(Scene scene)
        {
            Engine.DestroyScene(scene);
            loadOrder.Remove(scene.handleValue);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            LoadLater(() => Load(sceneName));

        /// <summary>The load happens in a later frame, once allowSceneActivation is true.</summary>
        private static AsyncOperation LoadLater(Action load)
        {
            AsyncOperation operation = null;
            operation = new AsyncOperation(() =>
            {
                if (!operation.allowSceneActivation)
                {
                    operation.progress = 0.9f;
                    return false;
                }
                load();
                return true;
            });
            return operation;
        }

    }
}
