/*
 * Loads the origin comics for one season and chapter. Setup stores the numbers, and DoExecute
 * loads the JSON as a string resource. OnLoadDataTask parses that JSON into an OriginComicsData
 * that already holds the season and chapter. When the data has pages, the origin-chapter
 * localization is loaded first; then the model is built by the chapter factory for the current
 * player. Each step that can fail ends the task with its own ChapterErrorCode and localized
 * message. _data carries the parsed data across the localization callback, and both callbacks
 * ignore results once the task has left its working phase.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    /// <summary>
    /// Задание на загрузку кусочка ориджинальной главы.
    /// </summary>
    public class LoadChapterOriginTask : ChapterTask<IComics>
    {
        private IResourceController _resourceController;
        private ILocalizationController _localizationController;
        private IJsonManager _jsonManager;
        private IChapterFactory _chapterFactory;
        private IPlayerController _playerController;

        /// <summary>
        /// Set only by Setup and read when the asset is named and the data object is pre-filled.
        /// </summary>
        private ushort _season;
        private ushort _chapterNum;
        /// <summary>
        /// Holds parsed data only while the localization load is running, so OnLoadLocalization can
        /// build from it.
        /// </summary>
        private OriginComicsData _data;
        
        public LoadChapterOriginTask([NotNull] IResourceController resourceController,
                              [NotNull] ILocalizationController localizationController,
                              [NotNull] IPlayerController playerController,
                              [NotNull] IJsonManager jsonManager,
                              [NotNull] IChapterFactory chapterFactory)
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }
            if (localizationController == null)
            {
                throw new ArgumentNullException(nameof(localizationController));
            }

            if (playerController == null)
            {
                throw new ArgumentNullException(nameof(playerController));
            }

            if (jsonManager == null)
            {
                throw new ArgumentNullException(nameof(jsonManager));
            }
            
            if (chapterFactory == null)
            {
                throw new ArgumentNullException(nameof(chapterFactory));
            }

            this._resourceController = resourceController;
            this._localizationController = localizationController;
            this._jsonManager = jsonManager;
            this._chapterFactory = chapterFactory;
            this._playerController = playerController;
        }

        public void Setup(SeasonChapter seasonChapter)
        {
            _season = seasonChapter.season;
            _chapterNum = seasonChapter.chapter;
            
            // Marks setup as done; without it, CheckIsSetupCompletedOrFail in DoExecute fails the
            // task.
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                IAsset asset = Asset.OriginComicsData(_season, _chapterNum);
                
                var t0 = this._resourceController.CreateLoadResource<string>(asset);
                this.ExecuteChildTask<IResource<string>>(t0, OnLoadDataTask);
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _resourceController = null;
            _localizationController = null;
            _playerController = null;
            _jsonManager = null;
            _chapterFactory = null;

            _season = 0;
            _chapterNum = 0;
            _data = null;
        }

        private void OnLoadDataTask(Zalrelor.UnityCoreLib.Task.ITaskResult<Zalrelor.UnityCoreLib.Task.ITask<IResource<string>>, IResource<string>> res)
        {
            // A result arriving after interruption or completion is dropped so the task does not
            // finish twice.
            if (!this.isWorkingPhase)
            {
                return;
            }
            
            if (res.error == null)
            {
                // A null resource, a null string and an empty string all lead to the same
                // ORIGIN_DATA_IS_EMPTY failure.
                string json = res.data?.data;

                if (string.IsNullOrEmpty(json))
                {
                    this.FailWith(ChapterErrorCode.ORIGIN_DATA_IS_EMPTY, "Origin data JSON is empty",
                                  Lang.chapterErrorOriginDataIsEmptyMsg);
                    return;
                }

                // Pre-filled so season and chapter are set on the object that parsing then writes
                // into.
                OriginComicsData data = new OriginComicsData {season = this._season, chapter = this._chapterNum};
                
                try
                {
                    this._jsonManager.FromJsonOverwrite(json, data);
                }
                catch (Exception ex)
                {
                    this.FailWithException(ChapterErrorCode.ORIGIN_DATA_PARSE_FAILED, "Exception during origin data parse",
                                           Lang.chapterErrorOriginDataParseFailedMsg, ex);
                    return;
                }

                // With no pages there is no balloon text to localize, so the localization load is
                // skipped. Null pages make the factory throw, which ends as
                // ORIGIN_DATA_IS_INVALID, while an empty array gives a comics object with zero
                // pages.
                if (data.pages == null || data.pages.Length == 0)
                {
                    this.CreateModelAndSucceed(data);
                }
                else
                {
                    this._data = data;
                    var t1 = this._localizationController.CreateOriginChapterLocalizationLoad(this._season, this._chapterNum);
                    this.ExecuteChildTask<object>(t1, OnLoadLocalization);
                }
            }
            else
            {
                // The resource error is passed along so the failure keeps its cause.
                this.FailWith(ChapterErrorCode.ORIGIN_DATA_LOAD_FAILED, "Origin data load failed",
                              Lang.chapterErrorOriginDataLoadFailedMsg, res.error);
            }
        }

        private void OnLoadLocalization(Zalrelor.UnityCoreLib.Task.ITaskResult<Zalrelor.UnityCoreLib.Task.ITask<object>, object> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }
            
            if (res.error == null)
            {
                // Localization is loaded by now, so the balloon text keys resolved in the factory
                // can find their strings.
                this.CreateModelAndSucceed(this._data);
            }
            else
            {
                this.FailWith(ChapterErrorCode.ORIGIN_LOCALIZATION_LOAD_FAILED, "Origin localization load failed",
                              Lang.chapterErrorOriginLocalizationLoadFailedMsg, res.error);
            }
        }
        
        private void CreateModelAndSucceed(OriginComicsData data)
        {
            IComics comics;

            try
            {
                // Factory exceptions, for example null balloons on a page, are caught and reported
                // as ORIGIN_DATA_IS_INVALID rather than escaping the callback.
                comics = this._chapterFactory.CreateOriginComics(_playerController.current, data);
            }
            catch (Exception ex)
            {
                this.FailWithException(ChapterErrorCode.ORIGIN_DATA_IS_INVALID, "Exception during creation origin model",
                                       Lang.chapterErrorOriginDataIsInvalidMsg, ex);
                return;
            }
            
            this.Succeed(comics);
        }
    }
}
