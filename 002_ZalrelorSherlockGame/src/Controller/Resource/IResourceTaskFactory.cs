/*
 * Creates tasks for resource work: typed resources, text, sprites, binary data, audio and video
 * clips, level data parsing, chapter content, asset bundles, and file download or deletion. Each
 * returns an ITask whose result type matches what is loaded. Chapter loading returns an
 * IProgressTask instead.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public interface IResourceTaskFactory : IFactory
    {
        /// <summary>
        /// Takes an existing typed resource and yields an IResource of the same type.
        /// </summary>
        [NotNull]
        ITask<IResource<TResourceType>> CreateLoadResource<TResourceType>(
            [NotNull] IResource<TResourceType> resource) where TResourceType : class;

        [NotNull]
        ITask<string> CreateLoadText([NotNull] string resourcePath);

        [NotNull]
        ITask<ISprite> CreateLoadSprite([NotNull] string resourcePath);

        [NotNull]
        ITask<byte[]> CreateLoadBinary([NotNull] string resourcePath);

        /// <summary>
        /// AudioType is Unity's audio format enum; the path must be non-empty.
        /// </summary>
        [NotNull]
        ITask<IAudioClip> CreateLoadAudioClip([NotNull, NotEmpty] string resourcePath, AudioType type);

        [NotNull]
        ITask<IVideoPlayer> CreateLoadVideoClip([NotNull, NotEmpty] string resourcePath);

        /// <summary>
        /// Parses level data from a byte array, such as one produced by CreateLoadBinary.
        /// </summary>
        [NotNull]
        ITask<LevelData> CreateLevelDataParser(byte[] value);

        /// <summary>
        /// loadInMemory defaults to true, as in IResourceController.
        /// </summary>
        [NotNull]
        IProgressTask<object> CreateLoadChapterResource([NotNull] IChapter chapter, bool loadInMemory = true);

        ITask<object> CreateDownloadFile([NotNull, NotEmpty] string filePath, [NotNull, NotEmpty] string targetPath);

        ITask<object> CreateDeleteFile([NotNull, NotEmpty] string filePath);

        // Загружает ассет бандл 
        [NotNull]
        ITask<AssetBundle> CreateLoadAssetBundle([NotNull, NotEmpty] string fileName, bool isGetContent = true);
    }
}
