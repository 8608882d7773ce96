/*
 * Factory that builds resource tasks for loading, parsing, downloading and deleting files. Simple
 * loaders are constructed directly with the web request manager or the video manager. Chapter,
 * download, delete and bundle tasks are resolved through dependency injection and configured with
 * Setup before they are returned. The four service references are required at construction and
 * cleared on managed disposal.
 */
using System;
using UnityEngine;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Resource.Parse;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
	public class ResourceTaskFactory : FactoryByDependencyInjection, IResourceTaskFactory
	{
		private IResourceController _resourceController;
		private IWebRequestManager _webRequestManager;
		private IVideoManager _videoManager;
		private IPathResolver _pathResolver;

		public ResourceTaskFactory
			([NotNull] IResourceController resourceController,
			 [NotNull] IWebRequestManager webRequestManager,
			 [NotNull] IVideoManager videoManager,
			 [NotNull] IPathResolver pathResolver,
			 [NotNull] Component.DepencyInjection.IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
			// Throw expressions reject a null dependency before it is stored, so every stored
			// service is non-null after construction.
			this._resourceController = resourceController ?? throw new ArgumentNullException("resourceController");
			this._webRequestManager = webRequestManager ?? throw new ArgumentNullException("webRequestManager");
			this._videoManager = videoManager ?? throw new ArgumentNullException("videoManager");
			this._pathResolver = pathResolver ?? throw new ArgumentNullException("pathResolver");
		}

		public ITask<IResource<TResourceType>> CreateLoadResource<TResourceType>([NotNull] IResource<TResourceType> resource)
			where TResourceType : class
		{
			if (resource == null) throw new ArgumentNullException("resource");

			// The load task receives the factory interface resolved from the container rather than
			// this instance, so nested tasks come from whichever implementation is registered.
			return new LoadResourceTask<TResourceType>(resource, this._resourceController, this._pathResolver, this.Resolve<IResourceTaskFactory>());
		}

		/// <summary>
		/// Paths are passed through without a null check, unlike the resource and chapter
		/// arguments.
		/// </summary>
		public ITask<string> CreateLoadText(string resourcePath)
		{
			return new LoadTextTask(this._webRequestManager, resourcePath);
		}

		public ITask<ISprite> CreateLoadSprite(string resourcePath)
		{
			return new LoadSpriteTask(this._webRequestManager, resourcePath);
		}

		public ITask<byte[]> CreateLoadBinary(string resourcePath)
		{
			return new LoadBinaryTask(this._webRequestManager, resourcePath);
		}

		public ITask<IAudioClip> CreateLoadAudioClip(string resourcePath, AudioType type)
		{
			return new LoadAudioClipTask(this._webRequestManager, resourcePath, type);
		}

		public ITask<IVideoPlayer> CreateLoadVideoClip(string resourcePath)
		{
			return new LoadVideoClipTask(this._webRequestManager, this._videoManager, resourcePath);
		}

		public ITask<LevelData> CreateLevelDataParser(byte[] value)
		{
			// Each parser task gets its own new SimpleBinaryFormatter instance.
			return new DeserializeParseTask<LevelData>(new SimpleBinaryFormatter(), value);
		}

		public IProgressTask<object> CreateLoadChapterResource(IChapter chapter, bool loadInMemory = true)
		{
			if (chapter == null) throw new ArgumentNullException("chapter");

			var task = this.Resolve<LoadChapterResourcesTask>();
			// Setup hands over the chapter's season, number, locations and characters before the
			// task is returned.
			task.Setup(chapter.season, chapter.num, chapter.locations, chapter.characters, loadInMemory);

			return task;
		}

		public ITask<object> CreateDownloadFile(string filePath, string targetPath)
		{
			var task = this.Resolve<DownloadFileTask>();
			task.Setup(filePath, targetPath);

			return task;
		}

		public ITask<object> CreateDeleteFile(string filePath)
		{
			var task = this.Resolve<DeleteLocalFileTask>();
			task.Setup(filePath);

			return task;
		}

		public ITask<AssetBundle> CreateLoadAssetBundle(string fileName, bool isGetContent = true)
		{
			var task = this.Resolve<LoadBundleByNameTask>();
			// isGetContent defaults to true and is forwarded unchanged to the bundle task's Setup.
			task.Setup(fileName, isGetContent);

			return task;
		}

		protected override void DoManagedDispose()
		{
			this._resourceController = null;
			this._webRequestManager = null;
			this._pathResolver = null;
			this._videoManager = null;
		}
	}
}
