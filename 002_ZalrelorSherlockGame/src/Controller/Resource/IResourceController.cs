/*
 * Declares the central access point for resources: asset bundle bookkeeping, synchronous getters
 * for sprites, prefabs and audio, loaders that report through callbacks, and loads that produce
 * tasks. Setup hands in the managers and factories it relies on, including the icon and image
 * loader factories that it then exposes as properties. Several Create methods share signatures
 * with IResourceTaskFactory methods.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public interface IResourceController : IController
    {
        #region Данные

        IIconLoaderFactory iconLoaderFactory { get; }

        IImageLoaderFactory imageLoaderFactory { get; }

        #endregion

        /// <summary>
        /// Takes nine collaborators, among them the resource task factory and the resource factory,
        /// whose methods share signatures with this interface's Create and resource calls.
        /// </summary>
        void Setup([NotNull] IApplicationManager applicationManager, [NotNull] IResourceManager resourceManager,
            [NotNull] ISceneManager sceneManager, [NotNull] IWebRequestManager webRequestManager,
            [NotNull] IResourceTaskFactory taskFactory, [NotNull] IResourceFactory factory,
            [NotNull] IIconLoaderFactory iconLoaderFactory, [NotNull] IImageLoaderFactory imageLoaderFactory,
            [NotNull] ICoroutineRunner coroutineRunner);

        /// <summary>
        /// Returns a task that reports progress; loadInMemory defaults to true.
        /// </summary>
        [NotNull]
        IProgressTask<object> CreateLoadChapterResource([NotNull] IChapter chapter, bool loadInMemory = true);

        /// <summary>
        /// Both paths must be non-empty.
        /// </summary>
        ITask<object> CreateDownloadFile([NotNull, NotEmpty] string filePath, [NotNull, NotEmpty] string targetPath);

        ITask<object> CreateDeleteFile([NotNull, NotEmpty] string filePath);

        // Проставляет информацию по ассет-бандлам. 
        void SetBundles([NotNull] AssetBundleManifest manifest, [NotNull] AssetBundle assets);

        // Добавляет ассет бандл. 
        void AddBundle([NotNull] AssetBundle bundle);

        // Выгружает все ассет-бандлы
        void UnloadBundles();

        // Возвращает список бандлов, которые необходимо загрузить для последующего прохождения главы. 
        [NotNull]
        string[] GetBundlesForLoadBySeasonAndChapter(int season, int chapter);

        /// <summary>
        /// Returns the full bundle list rather than the subset for one season and chapter.
        /// </summary>
        [NotNull]
        string[] GetAllBundles();

        // Загружает ассет бандл. 
        [NotNull]
        ITask<AssetBundle> CreateLoadAssetBundle([NotNull, NotEmpty] string path, bool isGetContent = true);

        /// <summary>
        /// Needs the asset plus the season and chapter, and may return null.
        /// </summary>
        [CanBeNull]
        Sprite GetEmotion([NotNull, NotEmpty] string path, [NotNull] IAsset asset, SeasonChapter seasonChapter);

        /// <summary>
        /// season and chapter default to 0.
        /// </summary>
        Sprite GetSprite([NotNull, NotEmpty] string path, int season = 0, int chapter = 0);

        /// <summary>
        /// Finds a sprite by name inside the atlas at atlasPath; may return null.
        /// </summary>
        [CanBeNull]
        Sprite GetSpriteFromAtlas([NotNull, NotEmpty] string name, [NotNull, NotEmpty] string atlasPath);

        /// <summary>
        /// No System import appears here, so Object in the constraint is UnityEngine.Object.
        /// </summary>
        TPrefab GetPrefab<TPrefab>([NotNull, NotEmpty] string path) where TPrefab : Object;

        AudioClip GetAudio([NotNull, NotEmpty] string path);

        /// <summary>
        /// Callback form; the task form is IResourceTaskFactory.CreateLoadSprite.
        /// </summary>
        void LoadSprite([NotNull] string path, [NotNull] DidComplete<ISprite> onComplete);

        /// <summary>
        /// AudioType is Unity's enum for audio formats, passed along with the path.
        /// </summary>
        void LoadAudioClip([NotNull, NotEmpty] string path, AudioType type, [NotNull] DidComplete<IAudioClip> onComplete);

        void LoadVideoClip([NotNull, NotEmpty] string path, [NotNull] DidComplete<IVideoPlayer> onComplete);

        [NotNull]
        ITask<object> CreateLoadScene([NotNull] string scenePath);

        /// <summary>
        /// Delivers text through a callback; the task form is IResourceTaskFactory.CreateLoadText.
        /// </summary>
        void LoadText([NotNull] string resourcePath, DidComplete<string> onComplete);

        /// <summary>
        /// Synchronous counterpart of CreateLoadResource; annotated as never returning null.
        /// </summary>
        [NotNull]
        IResource<TResourceType> GetResource<TResourceType>(IAsset asset) where TResourceType : class;

        [NotNull]
        ITask<IResource<TResourceType>> CreateLoadResource<TResourceType>(IAsset asset) where TResourceType : class;

        /// <summary>
        /// Delivers raw bytes; IResourceTaskFactory.CreateLevelDataParser accepts such a byte
        /// array.
        /// </summary>
        void LoadBinary([NotNull] string resourcePath, DidComplete<byte[]> onComplete);

        void ClearCachedResource([NotNull] IAsset asset);
    }
}
