/*
 * Keeps the game's asset bundles and a cache of resource objects keyed by asset, and builds load
 * tasks through an injected task factory. Setup must run once before the other methods, since they
 * read the managers and factories it stores. Bundles are registered through SetBundles (manifest
 * plus the shared bundle) and AddBundle (scene or resource bundles); the synchronous getters then
 * load assets from the shared bundle or from a season/chapter resource bundle. Web-based loads
 * (sprite, audio, video, text, binary) create a task, pass it to ExecuteTask and forward the
 * result to the caller's callback. DoManagedDispose disposes the owned factories and every cached
 * resource, then drops all references.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using Zalrelor.UnityCoreLib.Core.Exception;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Контроллер для работы с ресурсами.
    /// </summary>
    public class ResourceController : Controller
        , IResourceController
    {
        /// <summary>
        /// Менеджер ресурсов.
        /// </summary>
        private IResourceManager _resourceManager;

        /// <summary>
        /// Менеджер сцен.
        /// </summary>
        private ISceneManager _sceneManager;

        /// <summary>
        /// Фабрика задач для запросов.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IResourceTaskFactory _taskFactory;

        /// <summary>
        /// Фабрика ресурсов.
        /// </summary>
        private IResourceFactory _factory;

        /// <summary>
        /// Менеджер веб-запросов.
        /// </summary>
        private IWebRequestManager _webRequestManager;

        /// <summary>
        /// Раннер корутин.
        /// </summary>
        private ICoroutineRunner _coroutineRunner;

        /// <summary>
        /// Фабрика модели, отвечающая за иконку.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IIconLoaderFactory _iconLoaderFactory;

        /// <summary>
        /// Фабрика модели, отвечающая за куси изображения.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IImageLoaderFactory _imageLoaderFactory;

        /// <summary>
        /// Ресурсы.
        /// </summary>
        private Dictionary<IAsset, IResource<object>> _resources;

        /// <summary>
        /// Манифест сборок, загружаемый изначально.
        /// </summary>
        private AssetBundleManifest _tmpManifest;
        /// <summary>
        /// Сборка ассетов, загружаемая изначально.
        /// </summary>
        private AssetBundle _tmpAssetsBundle;

        /// <summary>
        /// <inheritdoc cref="IResourceController.iconLoaderFactory"/>
        /// </summary>
        public IIconLoaderFactory iconLoaderFactory => _iconLoaderFactory;

        /// <summary>
        /// <inheritdoc cref="IResourceController.imageLoaderFactory"/>
        /// </summary>
        public IImageLoaderFactory imageLoaderFactory => _imageLoaderFactory;

        /// <summary>
        /// Секция логирования по умолчанию.
        /// </summary>
        protected override Diagnostic.Logging.LogSection defaultLogSection => Diagnostic.Logging.LogSection.Resources;

        #region Setup

        /// <summary>
        /// <inheritdoc cref="IResourceController.Setup"/>
        /// </summary>
        public void Setup(
            IApplicationManager applicationManager,
            IResourceManager resourceManager,
            ISceneManager sceneManager,
            IWebRequestManager webRequestManager,
            IResourceTaskFactory taskFactory,
            IResourceFactory factory,
            IIconLoaderFactory iconLoadFactory,
            IImageLoaderFactory imageLoadFactory,
            ICoroutineRunner coroutineRunner)
        {
            // Checked before the repeat-setup guard, so a null application manager throws
            // ArgumentNullException even on a second call.
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager));
            }

            // A non-null _resourceManager marks an earlier Setup that got at least past its own
            // assignment; any call after that throws InvalidOperationException.
            if (_resourceManager != null)
            {
                throw new InvalidOperationException();
            }

            // Each ?? throw validates and assigns in one step, so fields fill in order and an
            // exception leaves the earlier fields already set.
            _taskFactory = taskFactory ?? throw new ArgumentNullException(nameof(taskFactory));

            _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
            _sceneManager = sceneManager ?? throw new ArgumentNullException(nameof(sceneManager));
            _webRequestManager = webRequestManager ?? throw new ArgumentNullException(nameof(webRequestManager));
            _coroutineRunner = coroutineRunner ?? throw new ArgumentNullException(nameof(coroutineRunner));

            _factory = factory ?? throw new ArgumentNullException(nameof(factory));

            _iconLoaderFactory = iconLoadFactory ?? throw new ArgumentNullException(nameof(iconLoadFactory));
            _imageLoaderFactory = imageLoadFactory ?? throw new ArgumentNullException(nameof(imageLoadFactory));

            // Runs only after every dependency has been stored.
            SetupComplete();
        }

        #endregion

        #region Bundle

        /// <summary>
        /// Сборки ассетов сцен.
        /// </summary>
        private IList<AssetBundle> _tmpScenesBundles
            = new List<AssetBundle>();

        /// <summary>
        /// Сборки ассетов ресурсов.
        /// </summary>
        private IList<AssetBundle> _tmpResourcesBundles
            = new List<AssetBundle>();

        #endregion

        #region Загрузка первичной информации для поддержки загрузки ассетов

        /// <summary>
        /// <inheritdoc cref="IResourceController.SetBundles(AssetBundleManifest, AssetBundle)"/>
        /// </summary>
        public void SetBundles(AssetBundleManifest manifest, AssetBundle assets)
        {
            // Both arguments must be non-null; a second call replaces the earlier manifest and
            // shared bundle without unloading them.
            if (manifest == null)
            {
                throw new ArgumentNullException(nameof(manifest));
            }

            if (assets == null)
            {
                throw new ArgumentNullException(nameof(assets));
            }

            // The manifest feeds GetBundlesForLoadBySeasonAndChapter and GetAllBundles; the shared
            // bundle is the season-0 source for GetSprite, GetPrefab and GetAudio, the last
            // fallback of GetEmotion and the only source for atlas lookups.
            _tmpManifest = manifest;
            _tmpAssetsBundle = assets;
        }

        /// <inheritdoc cref="IResourceController.AddBundle(AssetBundle)"/>
        public void AddBundle(AssetBundle bundle)
        {
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // Scene bundles and asset bundles go to separate lists; only the resource list is
            // searched by GetBundleByParam and GetBundleByName, so a scene bundle can never serve
            // a sprite or prefab.
            if (bundle.isStreamedSceneAssetBundle)
            {
                // Contains stops the same bundle object from being listed twice; two different
                // bundles with one name would both be kept, and name lookups return the one added
                // first.
                if (!_tmpScenesBundles.Contains(bundle))
                {
                    _tmpScenesBundles.Add(bundle);
                }
            }
            else
            {
                if (!_tmpResourcesBundles.Contains(bundle))
                {
                    _tmpResourcesBundles.Add(bundle);
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.UnloadBundles"/>
        /// </summary>
        public void UnloadBundles()
        {
            // Unload(false) releases each bundle but leaves objects already loaded from it alive,
            // so sprites or prefabs handed out earlier stay usable. The lists are then cleared, so
            // season lookups find nothing until bundles are added again; the manifest and shared
            // bundle are left as they are.
            var cnt = _tmpScenesBundles.Count;
            for (var i = 0; i < cnt; i++)
            {
                _tmpScenesBundles[i].Unload(false);
            }
            _tmpScenesBundles.Clear();

            cnt = _tmpResourcesBundles.Count;
            for (var i = 0; i < cnt; i++)
            {
                _tmpResourcesBundles[i].Unload(false);
            }
            _tmpResourcesBundles.Clear();
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetBundlesForLoadBySeasonAndChapter(int, int)"/>
        /// </summary>
        public string[] GetBundlesForLoadBySeasonAndChapter(int season, int chapter)
        {
            // Returns an empty array, never null, when SetBundles has not run or no name matches.
            var bundlesList = new List<string>();

            var manifest = _tmpManifest;
            if (manifest != null)
            {
                var bundles = manifest.GetAllAssetBundles();
                var cnt = bundles.Length;

                for (var i = 0; i < cnt; i++)
                {
                    var bundleName = bundles[i];

                    int bundleSeason;
                    int bundleChapter;

                    // Names that SeasonChapterNameUtil cannot parse are skipped; for season 2,
                    // chapter 3 only names whose parsed pair is exactly (2, 3) are kept, in
                    // manifest order.
                    if (SeasonChapterNameUtil.GetSeasonChapterStringParams(
                            bundleName, out bundleSeason, out bundleChapter)
                        && bundleSeason == season
                        && bundleChapter == chapter)
                    {
                        bundlesList.Add(bundleName);
                    }
                }
            }

            return bundlesList.ToArray();
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetAllBundles"/>
        /// </summary>
        public string[] GetAllBundles()
        {
            // Requires SetBundles to have run first, since _tmpManifest is read here without a
            // null check.
            return _tmpManifest.GetAllAssetBundles();
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateLoadAssetBundle(string, bool)"/>
        /// </summary>
        public ITask<AssetBundle> CreateLoadAssetBundle(string path, bool isGetContent = true)
        {
            // Only the path is validated; isGetContent is passed to the task factory unchanged.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            return _taskFactory.CreateLoadAssetBundle(path, isGetContent);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateLoadChapterResource(IChapter, bool)"/>
        /// </summary>
        public IProgressTask<object> CreateLoadChapterResource(IChapter chapter, bool loadInMemory = true)
        {
            // This method and the two file-task methods below validate nothing themselves and
            // return whatever the task factory creates, without running it.
            return _taskFactory.CreateLoadChapterResource(chapter, loadInMemory);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateDownloadFile(string, string)"/>
        /// </summary>
        public ITask<object> CreateDownloadFile(string filePath, string targetPath)
        {
            return _taskFactory.CreateDownloadFile(filePath, targetPath);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateDeleteFile(string)"/>
        /// </summary>
        public ITask<object> CreateDeleteFile(string filePath)
        {
            return _taskFactory.CreateDeleteFile(filePath);
        }

        #endregion

        #region Загрузка структур и файлов из загруженных сборок

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetEmotion(string, IAsset, SeasonChapter)"/>
        /// </summary>
        public Sprite GetEmotion(string path, IAsset asset, SeasonChapter seasonChapter)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            seasonChapter.CheckValid();

            // Lookup order is the season/chapter resource bundle, then the character's own bundle,
            // then the shared bundle; the first non-null sprite wins. With season 0,
            // GetBundleByParam already returns the shared bundle, so that bundle is searched at
            // the first step.
            Sprite sprite = null;

            // Загружаем эмоцию из ресурсов сезона
            var resBundle = GetBundleByParam(seasonChapter.season, seasonChapter.chapter);
            if (resBundle != null)
            {
                sprite = resBundle.LoadAsset<Sprite>(path);
            }

            // Если нет в ресурсах, то пробуем достать из ресурсов персонажа
            if (sprite == null)
            {
                // The character bundle is matched by exact name against the lower-cased uid. A
                // null uid logs an error and skips this step, but the shared-bundle fallback below
                // still runs.
                var charUid = asset.characterUid?.ToLower();
                if (charUid != null)
                {
                    resBundle = GetBundleByName(charUid);
                    if (resBundle != null)
                    {
                        sprite = resBundle.LoadAsset<Sprite>(path);
                    }
                }
                else
                {
                    ULog.Error("Emotion must be owned by character. Emotion path " + path + ".");
                }
            }

            // Если не получилось, берем из общего пакета
            if (sprite == null)
            {
                // Reached only when both earlier steps gave null. LoadAsset yields null for a path
                // that a bundle lacks, so the method returns null if no bundle holds the sprite.
                resBundle = _tmpAssetsBundle;
                if (resBundle != null)
                {
                    sprite = resBundle.LoadAsset<Sprite>(path);
                }
            }

            return sprite;
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetSprite(string, int, int)"/>
        /// </summary>
        public Sprite GetSprite(string path, int season = 0, int chapter = 0)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            // Season defaults to 0, which selects the shared bundle whatever the chapter is.
            return ResourceLoad<Sprite>(path, season, chapter);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetSpriteFromAtlas(string, string)"/>
        /// </summary>
        public Sprite GetSpriteFromAtlas(string name, string atlasPath)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullOrEmptyException(nameof(name), name);
            }

            if (string.IsNullOrEmpty(atlasPath))
            {
                throw new ArgumentNullOrEmptyException(nameof(atlasPath), atlasPath);
            }

            // The atlas comes from the shared bundle only, and every call loads it again and scans
            // it from the start. The first sprite whose name equals name exactly is returned, or
            // null if none matches.
            var sprites = ResourceLoadAll<Sprite>(atlasPath);
            if (sprites != null)
            {
                for (int i = 0, end = sprites.Length; i < end; i++)
                {
                    var tmpSprite = sprites[i];
                    if (tmpSprite.name == name)
                    {
                        return tmpSprite;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetPrefab{TPrefab}(string)"/>
        /// </summary>
        public TPrefab GetPrefab<TPrefab>(string path) where TPrefab : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            // Always season 0, so prefabs come only from the shared bundle.
            return ResourceLoad<TPrefab>(path, 0, 0);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetAudio(string)"/>
        /// </summary>
        public AudioClip GetAudio(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            // Also fixed to season 0: audio clips are read only from the shared bundle.
            return ResourceLoad<AudioClip>(path, 0, 0);
        }

        #endregion

        #region Загрузка файлов через движок

        /// <summary>
        /// <inheritdoc cref="IResourceController.LoadSprite(string, DidComplete{ISprite})"/>
        /// </summary>
        public void LoadSprite(string path, DidComplete<ISprite> onComplete)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            // The method returns after the task is handed to ExecuteTask; the caller gets the
            // result only through onComplete, which is checked above so it is never null.
            var loader = _taskFactory.CreateLoadSprite(path);

            ExecuteTask(loader, onComplete.Invoke);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.LoadAudioClip(string, AudioType, DidComplete{IAudioClip})"/>
        /// </summary>
        public void LoadAudioClip(string path, AudioType type, DidComplete<IAudioClip> onComplete)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            // The audio type goes to the factory together with the path; otherwise this works like
            // LoadSprite.
            var loader = _taskFactory.CreateLoadAudioClip(path, type);

            ExecuteTask(loader, onComplete.Invoke);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.LoadVideoClip(string, DidComplete{IVideoPlayer})"/>
        /// </summary>
        public void LoadVideoClip(string path, DidComplete<IVideoPlayer> onComplete)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            var loader = _taskFactory.CreateLoadVideoClip(path);
            ExecuteTask(loader, onComplete.Invoke);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateLoadScene(string)"/>
        /// </summary>
        public ITask<object> CreateLoadScene(string scenePath)
        {
            if (string.IsNullOrEmpty(scenePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(scenePath), scenePath);
            }

            // Unlike the other loaders, this task is built directly rather than through the task
            // factory, and it is returned to the caller instead of being run here.
            return new LoadSceneTask(_sceneManager, scenePath, _coroutineRunner);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.LoadText(string, DidComplete{string})"/>
        /// </summary>
        public void LoadText(string resourcePath, DidComplete<string> onComplete)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(resourcePath), resourcePath);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            var loadTask = _taskFactory.CreateLoadText(resourcePath);
            // The lambda wraps onComplete in a new delegate; it has the same effect as passing
            // onComplete.Invoke, as the methods above do.
            ExecuteTask(loadTask, result => onComplete(result));
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.LoadBinary(string, DidComplete{byte[]})"/>
        /// </summary>
        public void LoadBinary(string resourcePath, DidComplete<byte[]> onComplete)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(resourcePath), resourcePath);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            var loadTask = _taskFactory.CreateLoadBinary(resourcePath);
            ExecuteTask(loadTask, result => onComplete(result));
        }

        #endregion

        #region GetResource

        /// <summary>
        /// <inheritdoc cref="IResourceController.GetResource{TResourceType}(IAsset)"/>
        /// </summary>
        public IResource<TResourceType> GetResource<TResourceType>(IAsset asset)
            where TResourceType : class
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            // The cache is created lazily, so before the first insert a null _resources counts as
            // empty. Each asset maps to one resource instance, and repeated calls with the same
            // asset and type return that same instance.
            var resource = _resources != null && _resources.ContainsKey(asset) ? _resources[asset] : null;
            // The match fails either when there is no entry or when the entry was created for
            // another resource type. The second case throws ArgumentException: an asset cached as
            // IResource<ISprite> cannot then be requested as IResource<string>.
            if (!(resource is IResource<TResourceType> castedResource))
            {
                if (resource != null)
                {
                    throw new System.ArgumentException();
                }

                // The new resource is stored before it is returned, so CreateLoadResource and
                // later lookups all share it.
                castedResource = _factory.CreateResource<TResourceType>(asset);

                if (_resources == null)
                {
                    _resources = new Dictionary<IAsset, IResource<object>>();
                }

                _resources[asset] = castedResource;
            }

            return castedResource;
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.CreateLoadResource{TResourceType}(IAsset)"/>
        /// </summary>
        public ITask<IResource<TResourceType>> CreateLoadResource<TResourceType>(IAsset asset)
            where TResourceType : class
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            // Going through GetResource means the task works on the cached instance, the same one
            // whose state and data the IsResourceLoaded extensions read.
            var resource = GetResource<TResourceType>(asset);

            return _taskFactory.CreateLoadResource<TResourceType>(resource);
        }

        /// <summary>
        /// <inheritdoc cref="IResourceController.ClearCachedResource(IAsset)"/>
        /// </summary>
        public void ClearCachedResource(IAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            // The entry is removed without disposing the resource, so a caller that holds it keeps
            // a usable object, and the next GetResource creates a new one. An unknown asset or a
            // null cache does nothing.
            _resources?.Remove(asset);
        }

        #endregion

        #region Managed dispose

        /// <summary>
        /// Освобождает управляемые ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Only the factories marked DisposeModeType.Required and the cached resources are
            // disposed; the managers, coroutine runner and resource factory are only dereferenced.
            _resourceManager = null;

            _taskFactory?.Dispose();
            _taskFactory = null;

            _sceneManager = null;
            _coroutineRunner = null;
            _webRequestManager = null;
            _factory = null;

            _iconLoaderFactory?.Dispose();
            _iconLoaderFactory = null;

            _imageLoaderFactory?.Dispose();
            _imageLoaderFactory = null;

            // Every cached resource is disposed, including ones that callers still hold from
            // GetResource.
            if (_resources != null)
            {
                foreach (var kvp in _resources)
                {
                    kvp.Value.Dispose();
                }
            }
            _resources = null;

            // Bundles are only dereferenced, not unloaded; call UnloadBundles before this if they
            // should be released, because the bundle lists are null afterwards.
            _tmpManifest = null;
            _tmpAssetsBundle = null;
            _tmpScenesBundles = null;
            _tmpResourcesBundles = null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Загружает и возвращает ресурсы с указанного пути.
        /// </summary>
        private TAsset ResourceLoad<TAsset>(string path, int season = 0, int chapter = 0)
            where TAsset : UnityEngine.Object
        {
            // For a non-zero season a matching resource bundle must already be registered, since
            // the bundle returned here is used without a null check; GetSprite(path, 1, 2) with no
            // bundle parsed as (1, 2) gets null from GetBundleByParam.
            var assets = GetBundleByParam(season, chapter);

            return assets.LoadAsset<TAsset>(path);
        }

        /// <summary>
        /// Загружает и возвращает ресурсы с указанного пути.
        /// </summary>
        private TAsset[] ResourceLoadAll<TAsset>(string path)
            where TAsset : UnityEngine.Object
        {
            // Needs SetBundles first. LoadAssetWithSubAssets returns the main asset and its
            // sub-assets of TAsset; null entries are dropped, so callers can read name without
            // checks, and an empty array comes back rather than null.
            var tmpArr = _tmpAssetsBundle.LoadAssetWithSubAssets<TAsset>(path);
            var retList = new List<TAsset>();

            for (int i = 0, end = tmpArr.Length; i < end; i++)
            {
                var tmpObj = tmpArr[i];
                if (tmpObj != null)
                {
                    retList.Add(tmpObj);
                }
            }

            return retList.ToArray();
        }

        /// <summary>
        /// Возвращает AssetBundle по заданным параметрам.
        /// </summary>
        private AssetBundle GetBundleByParam(int season, int chapter)
        {
            // Season 0 ignores chapter: (0, 5) returns the shared bundle just as (0, 0) does.
            // Otherwise the first resource bundle whose parsed name gives the exact pair wins,
            // scene bundles are never searched, and null means no match.
            if (season == 0)
            {
                return _tmpAssetsBundle;
            }
            else
            {
                var resBundles = _tmpResourcesBundles;
                var resCnt = resBundles.Count;

                for (var i = 0; i < resCnt; i++)
                {
                    var curBundle = resBundles[i];

                    int curSeason;
                    int curChapter;

                    if (SeasonChapterNameUtil.GetSeasonChapterStringParams(
                                curBundle.name, out curSeason, out curChapter)
                               && season == curSeason
                               && chapter == curChapter)
                    {
                        return curBundle;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Возвращает AssetBundle по имени.
        /// </summary>
        private AssetBundle GetBundleByName(string name)
        {
            // Exact, case-sensitive name comparison over resource bundles only, returning the
            // first match in insertion order, or null.
            var resBundles = _tmpResourcesBundles;
            var resCnt = resBundles.Count;

            for (var i = 0; i < resCnt; i++)
            {
                var curBundle = resBundles[i];

                if (curBundle.name == name)
                {
                    return curBundle;
                }
            }

            return null;
        }

        #endregion
    }
}
