/*
 * Loads a single resource by its asset type, as the model step of a remote-model load task. The
 * constructor rejects resources whose asset type is None or not a defined AssetType. LoadModel
 * then picks a route. Binary level data is parsed by a child task from the factory. Text, sprites
 * and video load asynchronously through the resource controller, while icons, audio and atlas
 * sprites are taken synchronously, with each outcome passed to OnLoadComplete. Missing assets and
 * wrong asset interfaces end the task through FailWith.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class LoadResourceTask<TResourceType> : Remote.LoadRemoteModelTaskBase<IResource<TResourceType>>
        where TResourceType : class
    {
        private IResourceController _resourceController;
        private IPathResolver _pathResolver;
        /// <summary>
        /// Used only to create the level-data parser.
        /// </summary>
        private IResourceTaskFactory _taskFactory;

        /// <summary>
        /// The base constructor receives the resource first. Then the three dependencies are
        /// checked, and the asset type only after them.
        /// </summary>
        public LoadResourceTask([NotNull] IResource<TResourceType> resource, [NotNull] IResourceController resourceController, [NotNull]IPathResolver pathResolver, [NotNull]IResourceTaskFactory taskFactory) : base(resource)
        {
            if(resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }
            if(pathResolver == null)
            {
                throw new ArgumentNullException(nameof(pathResolver));
            }
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            // NOTE: Тип ресурса обязательно должен быть указан
            var assetType = resource.asset.type;
            // Values outside the enum, for example from a cast integer, are rejected here along
            // with None, so LoadModel only sees defined types.
            if (!Enum.IsDefined(typeof(AssetType), assetType) || assetType == AssetType.None)
            {
                throw new ArgumentException($"Can't load resource without type", nameof(resource));
            }

            this._resourceController = resourceController;
            this._pathResolver = pathResolver;
            this._taskFactory = taskFactory;
        }

        protected override string errorDomain => ResourceErrorCode.domain;

        protected override Diagnostic.Logging.LogSection defaultLogSection =>
            Diagnostic.Logging.LogSection.Resources;

        #region LoadRemoteModelTaskBase inheritance
        protected override void LoadModel(IResource<TResourceType> model)
        {
            // The type was validated in the constructor, but defined types without a case here
            // still reach the default branch and fail as unsupported.
            var type = model.asset.type;

            switch (type)
            {
                case AssetType.LevelData:
                    // Level data arrives as bytes and goes through OnLevelDataLoadComplete, which
                    // parses it before completion.
                    this._resourceController.LoadBinary(this._pathResolver.GetPath(model.asset), this.OnLevelDataLoadComplete);
                    break;
                case AssetType.Script:
				case AssetType.LocalizationFile:                
                case AssetType.OriginComicsData:
                    // Text, sprite and video loads pass OnLoadComplete as the callback, so the
                    // task finishes when the controller reports back.
                    this._resourceController.LoadText(this._pathResolver.GetPath(model.asset), OnLoadComplete);
                    break;
                case AssetType.GameBackground:
                case AssetType.BoosterImage:
                case AssetType.NewspaperLogo:
                case AssetType.KeyPointComicsPageImage:
                case AssetType.OriginComicsPageImage:
                    this._resourceController.LoadSprite(this._pathResolver.GetPath(model.asset), OnLoadComplete);
                    break;
                case AssetType.MissionIcon:
                case AssetType.NextChapterMission:
                case AssetType.ChapterCover:
                case AssetType.CoinPackIcon:
                case AssetType.GoalIcon:
                case AssetType.Icon:
                case AssetType.PrizeIcon:
                case AssetType.NewspaperArticleImage:
                case AssetType.ComboIcon:
                case AssetType.TimerWindowCharacterImage:
                    // These types are read synchronously using the asset's season and chapter, and
                    // fail at once with lostData when no sprite is found.
                    this.GetSpriteFromResources(model.asset);
                    break;
                case AssetType.AudioClip:
                    // The audio route needs an IAudioAsset; any other asset fails with
                    // invalidData. A found clip is wrapped in UnityAudioClip and completes the
                    // task synchronously, while a null clip fails with lostData.
                    if (model.asset is IAudioAsset audioAsset)
                    {
                        AudioClip clip = this._resourceController.GetAudio(this._pathResolver.GetPath(audioAsset));
                        if (clip == null)
                        {
                            this.FailWith(CommonErrorCode.lostData, "Load resource failed", Lang.resourceErrorLoadFailedMsg);
                        }
                        else
                        {
                            var result = new Result<IAudioClip>(new UnityAudioClip(clip));
                            this.OnLoadComplete(result);
                        }
                    }
                    else
                    {
                        this.FailWith(CommonErrorCode.invalidData, "Should by IAudioAsset, but asset is " + model.asset.GetType().Name, Lang.resourceErrorParseInvalidTypeOfAssetMsg);
                    }
                    break;
				case AssetType.VideoClip:
					this._resourceController.LoadVideoClip(this._pathResolver.GetPath(model.asset), OnLoadComplete);
					break;
                case AssetType.UILocalizedImage:
                    // Localized images need an ISpiteInLocalizedSheetAsset to supply the sprite
                    // name within the atlas at the resolved path. The sprite found there is
                    // wrapped in UnitySprite.
                    if (model.asset is ISpiteInLocalizedSheetAsset spriteAsset)
                    {
                        var sprite = this._resourceController.GetSpriteFromAtlas(spriteAsset.spriteName, this._pathResolver.GetPath(spriteAsset));
                        if (sprite != null)
                        {
                            var unitySprite = new UnitySprite(sprite);
                            this.OnLoadComplete(new Result<ISprite>(unitySprite));
                        }
                        else
                        {
                            this.FailWith(CommonErrorCode.lostData, $"Load localized sprite {spriteAsset.GetFullName()} from {spriteAsset.atlasSubPath} failed", Lang.resourceErrorLoadFailedMsg);
                        }
                    }
                    else
                    {
                        this.FailWith(CommonErrorCode.invalidData, "Should by ISpiteInLocalizedSheetAsset, but asset is " + model.asset.GetType().Name, Lang.resourceErrorParseInvalidTypeOfAssetMsg);
                    }
                    break;
                default:
                    // Reached by any defined type other than those listed above, as well as by
                    // values the constructor would already have rejected.
                    this.FailWith(CommonErrorCode.invalidData, $"Resource type {type} not supported for load.", Lang.resourceErrorLoadUnsupportedMsg);
                    break;
            }
        }

        /// <summary>
        /// Maps a failed load to lostData and keeps the parent error and the resource in the
        /// failure.
        /// </summary>
        protected override void FailOnLoadFailed(IError parentError, IResource<TResourceType> resultData)
        {
            this.FailWith(CommonErrorCode.lostData, "Load resource failed", Lang.resourceErrorLoadFailedMsg, parentError: parentError, resultData: resultData);
        }

        #endregion

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._resourceController = null;
            this._pathResolver = null;
            this._taskFactory = null;
        }

        #region OnLoadComplete

        private void OnLevelDataLoadComplete(IResult<byte[]> loadResult)
        {
            // A successful read starts the parser as a child task whose result completes this
            // task. A failed read is passed on unchanged, so its error goes through the same
            // completion path.
            if (loadResult.error == null)
            {
                this.ExecuteChildTask(this._taskFactory.CreateLevelDataParser(loadResult.data), this.OnLoadComplete);
            }
            else
            {
                this.OnLoadComplete(loadResult);
            }
        }

        private void GetSpriteFromResources(IAsset asset)
        {
            var path = this._pathResolver.GetPath(asset);
            var sprite = this._resourceController.GetSprite(path, asset.season, asset.chapter);

            // When no sprite is found, the task fails with lostData and the asset and path appear
            // in the message.
            if (sprite != null)
            {
                var result = new Result<ISprite>(new UnitySprite(sprite));
                this.OnLoadComplete(result);
            }
            else
            {
                this.FailWith(CommonErrorCode.lostData,
                              $"Load asset <{asset}> from resources failed. Path: {path}",
                              Lang.resourceErrorLoadFailedMsg);
            }
        }

        #endregion
    }
}
