// Stands in for the Unity engine (Resources, AssetBundle, TextAsset, ScriptableObject): a plain replacement that lets the project's code run outside Unity.
//
// Assets are plain files. Resources.Load reads them from Application.dataPath/Resources (see Application.cs);
// the path names a file without its extension, as in Unity. An asset bundle is a folder (or a zip file) of
// such files, named by their path inside it, with or without extension, or by file name alone; a bundle
// holding only scene files (*.unity) is a scene bundle. A bundle's AssetBundleManifest is a text file
// "AssetBundleManifest" in it, one bundle name a line.
// What a file becomes depends on the type asked for: TextAsset (text and bytes), Texture2D and Sprite (size
// from a PNG header, else a blank 1x1), AudioClip (length from a WAV header), a ScriptableObject (fields from
// the file's JSON), other assets a blank placeholder with the file's name. Prefab contents are not written:
// a "*.prefab" file loads as a blank prefab object of that name, carrying the components and values that the
// file names (see Placeholders.cs) and the component asked for; any other file asked for as a GameObject or
// component is not found (null). Scenes are not written either: a "*.unity" file in a loaded scene bundle, or
// in the data folder's Scenes folder, names in the same way the contents of a blank root object that the scene holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes ?? new byte[0];
        }

        public string text =>
            _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF
                ? Encoding.UTF8.GetString(_bytes, 3, _bytes.Length - 3)
                : Encoding.UTF8.GetString(_bytes);

        public byte[] bytes => (byte[])_bytes.Clone();

        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>Turns file contents into the asset type asked for.</summary>
    internal static class AssetFiles
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static GameObject _prefabRoot;

        /// <summary>
        /// The blank prefab for a file, made once. Prefabs wait under an inactive root that scene loads keep,
        /// so they never run; Instantiate makes active copies.
        /// </summary>
        internal static Object Prefab(Type type, string key, string name, Func<byte[]> read, Func<string, Type, Object> load)
        {
            if (!prefabs.TryGetValue(key, out var prefab) || !Object.IsAlive(prefab))
            {
                prefab = BlankPrefab(name, false);
                Placeholders.Apply(prefab, Encoding.UTF8.GetString(read()), load);
                prefabs[key] = prefab;
            }
            if (type == typeof(GameObject)) return prefab;
            if (type.IsAbstract || type.IsInterface) return prefab.GetComponent(type);
            return prefab.GetComponent(type) ?? prefab.AddComponent(type);
        }

        /// <summary>A blank prefab object, waiting under the inactive root of the prefabs.</summary>
        internal static GameObject BlankPrefab(string name, bool rect)
        {
            if (!Object.IsAlive(_prefabRoot))
            {
                _prefabRoot = new GameObject("PrefabAssets");
                _prefabRoot.SetActive(false);
                Object.DontDestroyOnLoad(_prefabRoot);
            }
            var prefab = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            prefab.transform.SetParent(_prefabRoot.transform, false);
            return prefab;
        }

        internal static Object Create(Type type, string name, Func<byte[]> read, string key, Func<string, Type, Object> load)
        {
            if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && key.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
                return Prefab(type, key, name, read, load);
            if (type == typeof(Object) || type == typeof(TextAsset)) return new TextAsset(read()) { name = name };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return Texture(name, read());
            if (type == typeof(Sprite))
            {
                var texture = Texture(name, read());
                var sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(AudioClip)) return AudioClip.FromBytes(name, read());
            if (type == typeof(AssetBundleManifest)) return AssetBundleManifest.Parse(Encoding.UTF8.GetString(read()));
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) return null;
            try
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                if (asset is ScriptableObject) JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(read()), asset);
                asset.name = name;
                return asset;
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }

        private static Texture2D Texture(string name, byte[] data)
        {
            var texture = new Texture2D(1, 1) { name = name };
            texture.LoadImage(data);
            return texture;
        }

        internal static string WithoutExtension(string path)
        {
            var slash = path.LastIndexOf('/');
            var dot = path.LastIndexOf('.');
            return dot > slash + 1 ? path.Substring(0, dot) : path;
        }
    }

    public static class Resources
    {
        /// <summary>The file under the Resources folder whose path without extension is path.</summary>
        private static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var normalized = path.Replace('\\', '/').Trim('/');
            var directory = Path.GetDirectoryName(Path.Combine(Application.resourcesPath, normalized));
            var fileName = Path.GetFileName(normalized);
            if (directory == null || !Directory.Exists(directory)) return null;
            return Directory.GetFiles(directory)
                .Where(f => Path.GetFileNameWithoutExtension(f) == fileName || Path.GetFileName(f) == fileName)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        private static Object Load(string path, Type type)
        {
            var file = FindFile(AssetFiles.WithoutExtension(path));
            return file == null ? null : AssetFiles.Create(type, Path.GetFileNameWithoutExtension(file), () => File.ReadAllBytes(file), file, Load);
        }

        /// <summary>The files in the folder path under the Resources folder, as assets of the type (MoonSharp's script loader reads its scripts so).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var directory = Path.Combine(Application.resourcesPath, (path ?? string.Empty).Replace('\\', '/').Trim('/'));
            if (!Directory.Exists(directory)) return new Object[0];
            return Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => AssetFiles.Create(systemTypeInstance, Path.GetFileNameWithoutExtension(f), () => File.ReadAllBytes(f), f, Load))
                .Where(a => a != null).ToArray();
        }

        /// <summary>Every object of the type, active or not (assets are not tracked).</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) => Engine.FindAll(type, true);

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => (T[])FindObjectsOfTypeAll(typeof(T));
    }

    public class AssetBundleManifest : Object
    {
        private string[] _bundles = new string[0];

        internal static AssetBundleManifest Parse(string text) => new AssetBundleManifest
        {
            name = "AssetBundleManifest",
            _bundles = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()
        };

        public string[] GetAllAssetBundles() => (string[])_bundles.Clone();
    }

    /// <summary>A bundle of asset files: a folder, or a zip archive.</summary>
    public sealed class AssetBundle : Object
    {
        /// <summary>Asset path inside the bundle ("a/b.png") and how to read it.</summary>
        private readonly Dictionary<string, Func<byte[]>> _entries = new Dictionary<string, Func<byte[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The bundles loaded and not unloaded, searched for the placeholder of a scene being loaded.</summary>
        private static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        public bool isStreamedSceneAssetBundle =>
            _entries.Count > 0 && _entries.Keys.All(k => k.EndsWith(".unity", StringComparison.OrdinalIgnoreCase));

        internal static AssetBundle LoadFromFolder(string path)
        {
            var bundle = new AssetBundle { name = Path.GetFileName(path.TrimEnd('/', '\\')) };
            foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                bundle._entries[Path.GetRelativePath(path, file).Replace('\\', '/')] = () => File.ReadAllBytes(file);
            }
            loaded.Add(bundle);
            return bundle;
        }

        internal static AssetBundle FromZip(string name, byte[] data)
        {
            try
            {
                var bundle = new AssetBundle { name = name };
                using (var archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries.Where(e => !string.IsNullOrEmpty(e.Name)))
                    {
                        using (var stream = entry.Open())
                        using (var copy = new MemoryStream())
                        {
                            stream.CopyTo(copy);
                            var bytes = copy.ToArray();
                            bundle._entries[entry.FullName.Replace('\\', '/')] = () => bytes;
                        }
                    }
                }
                loaded.Add(bundle);
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError($"Failed to read data for the AssetBundle '{name}'.");
                return null;
            }
        }

        private string Find(string assetName)
        {
            if (string.IsNullOrEmpty(assetName)) return null;
            var wanted = assetName.Replace('\\', '/').Trim('/');
            foreach (var match in new Func<string, bool>[]
                     {
                         k => string.Equals(k, wanted, StringComparison.OrdinalIgnoreCase),
                         k => string.Equals(AssetFiles.WithoutExtension(k), wanted, StringComparison.OrdinalIgnoreCase),
                         k => k.EndsWith("/" + wanted, StringComparison.OrdinalIgnoreCase),
                         k => AssetFiles.WithoutExtension(k).EndsWith("/" + wanted, StringComparison.OrdinalIgnoreCase)
                     })
            {
                var found = _entries.Keys.Where(match).OrderBy(k => k.Length).ThenBy(k => k, StringComparer.Ordinal).FirstOrDefault();
                if (found != null) return found;
            }
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        private Object LoadAsset(string name, Type type)
        {
            if (!IsAlive(this)) return null;
            var key = Find(name);
            return key == null ? null : AssetFiles.Create(type, Path.GetFileNameWithoutExtension(key), _entries[key], GetInstanceID() + ":" + key, LoadAsset);
        }

        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
        {
            var asset = LoadAsset<T>(name);
            return asset == null ? new T[0] : new[] { asset };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            isDestroyed = true;
            loaded.Remove(this);
        }

        /// <summary>
        /// The text of the "&lt;sceneName&gt;.unity" file in a loaded scene bundle, else in the data folder's Scenes
        /// folder (the scenes built into the player), with the loader of the assets it names; a null text when there is none.
        /// </summary>
        internal static (string text, Func<string, Type, Object> load) SceneText(string sceneName)
        {
            foreach (var bundle in loaded.Where(b => b.isStreamedSceneAssetBundle))
            {
                var key = bundle.Find(sceneName + ".unity");
                if (key != null) return (Encoding.UTF8.GetString(bundle._entries[key]()), bundle.LoadAsset);
            }
            var file = Path.Combine(Application.dataPath, "Scenes", sceneName + ".unity");
            return File.Exists(file) ? (File.ReadAllText(file), LoadFromData) : (null, null);
        }

        /// <summary>An asset of the data folder (the project's assets that a built scene references), by its path there.</summary>
        private static Object LoadFromData(string path, Type type)
        {
            var asset = Path.Combine(Application.dataPath, path);
            return File.Exists(asset) ? AssetFiles.Create(type, Path.GetFileNameWithoutExtension(asset), () => File.ReadAllBytes(asset), asset, LoadFromData) : null;
        }
    }
}
