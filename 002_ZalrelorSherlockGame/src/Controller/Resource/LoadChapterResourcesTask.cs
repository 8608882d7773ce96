/*
 * Builds the list of asset bundles a chapter needs and loads them as one progress-reporting task.
 * Setup must run before execution to store season, chapter, locations and characters. DoExecute
 * first calls UnloadBundles when resources are kept in memory, then asks the resource controller
 * for season and chapter bundles and adds character and location bundles found among the
 * controller's known bundles. PrepareAndLoad wraps each name in a load task inside a TaskSequence
 * whose progress drives this task. When bundles are kept in memory, OnBundleLoad registers each
 * successfully loaded bundle back with the controller; an empty list finishes the task at once
 * with full progress.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class LoadChapterResourcesTask : ProgressTaskBase
    {
        #region Fields

        private int _season;
        private int _chapter;
        private ILocation[] _locations;
        private ICharacter[] _characters;
        private TaskSequence _sequence;
        private List<string> _loadList;
        private IResourceController _resourceController;
        /// <summary>
        /// Set from loadInMemory. It triggers UnloadBundles before collecting, is passed to each
        /// bundle load task, and decides whether loaded bundles are registered with the controller.
        /// </summary>
        private bool _keepResources;

        #endregion

        public LoadChapterResourcesTask([NotNull] IResourceController resourceController)
        {
            _resourceController = resourceController ?? throw new ArgumentNullException(nameof(resourceController));
        }

        #region ProgressTask implementation

        protected override string errorDomain => ResourceErrorCode.domain;

        protected override Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging.LogSection defaultLogSection =>
            Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging.LogSection.Resources;

        #endregion

        #region Methods

        public void Setup(int season, int chapter, [NotNull] ILocation[] locations, [NotNull] ICharacter[] characters, bool loadInMemory = true)
        {
            // Season numbering starts at 1, and chapter 0 is accepted only in season 1: season 1,
            // chapter 0 passes, while season 2, chapter 0 throws.
            if (season <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(season));
            }
            if (chapter < 0 || (chapter == 0 && season > 1))
            {
                throw new ArgumentOutOfRangeException(nameof(chapter));
            }

            _season = season;
            _chapter = chapter;
            _locations = locations ?? throw new ArgumentNullException(nameof(locations));
            _characters = characters ?? throw new ArgumentNullException(nameof(characters));
            _keepResources = loadInMemory;
        }

        #endregion

        #region Protected methods

        protected override void DoExecute()
        {
            var control = this._resourceController;

            // Выгружаем неиспользуемые бандлы
            if (this._keepResources)
            {
                // Called before GetAllBundles, so the names checked below come from the state
                // after this call.
                control.UnloadBundles();
            }

            // Получаем все загруженные
            var loadedBundles = control.GetAllBundles();

            // Дополняем список загрузки
            var loadList = new List<string>();

            // Бандлы сезонных/глав ресурсов
            var seasonBundles =
                control.GetBundlesForLoadBySeasonAndChapter(this._season, this._chapter);
            if (seasonBundles.Length > 0)
            {
                loadList.AddRange(seasonBundles);
            }
            
            // Персонажей
            foreach (var character in this._characters)
            {
                // Bundle names are matched in lower case against the controller's list. A
                // character whose bundle is not in that list is skipped silently, while a missing
                // location is logged. Names are not deduplicated, so a name returned by two
                // sources is queued twice.
                var bundle = character.uid.ToLower();
                if (loadedBundles.Contains(bundle))
                {
                    loadList.Add(bundle);
                }
            }

            // Локации
            foreach (var location in this._locations)
            {
                var bundle = location.uid.ToLower();
                if (loadedBundles.Contains(bundle))
                {
                    loadList.Add(bundle);
                }
                else
                {
                    LogUtil.Error($"Bundle for location {bundle} not found.", nameof(LoadChapterResourcesTask), nameof(DoExecute));
                }
            }

            // Если ничего для загрузки нет, то завершаемся
            if (loadList.Count > 0)
            {
                this._loadList = loadList;
                this.PrepareAndLoad();
            }
            else
            {
                // Progress is set to full before Succeed because no child sequence exists to drive
                // it.
                this.SetProgress(1.0f);
                this.Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._season = 0;
            this._chapter = 0;
            this._loadList = null;
            this._resourceController = null;
            this._locations = null;
            this._characters = null;
            this._keepResources = false;

            // The handler is detached before the reference is dropped, so the sequence no longer
            // calls OnBundleLoad on a disposed task. The null check covers disposal before
            // PrepareAndLoad ever ran.
            if (this._sequence != null)
            {
                this._sequence.RemoveChildCompleteHandler(this.OnBundleLoad);
                this._sequence = null;
            }
        }

        #endregion


        #region Private methods

        private void PrepareAndLoad()
        {
            var sequence = new TaskSequence();

            var control = this._resourceController;

            var loadList = this._loadList;
            var keepInMemory = this._keepResources;
            var count = loadList.Count;

            // Для всех бандлов создадим таски загрузки
            for (int i = 0; i < count; ++i)
            {
                var bundle = loadList[i];

                // Создаём задачу (из ResourceController)
                var loadTask = control.CreateLoadAssetBundle(bundle, keepInMemory);

                // Добавляем в последовательность загрузок
                sequence.Add(loadTask, 1.0f);
            }

            // Only when resources are kept in memory does each finished child report back through
            // OnBundleLoad; otherwise this task does not add loaded bundles to the controller.
            if (keepInMemory)
            {
                sequence.AddChildCompleteHandler(OnBundleLoad);
            }

            // Прогресс зависит от загрузки
            this.ProgressByTask(sequence);

            // Запоминаем последовательность
            this._sequence = sequence;

            // The sequence is stored in _sequence before it starts, so DoManagedDispose can detach
            // the handler even while loads are running.
            this.ExecuteChildTaskAndComplete(sequence);
        }

        private void OnBundleLoad(ITaskResult<ITask<object>, object> taskResult)
        {
            // Results that arrive once the task is no longer in its working phase are ignored, so
            // no bundle is registered then.
            if (!this.isWorkingPhase)
            {
                return;
            }

            // Failed loads are not registered. The data of a successful result is cast to
            // UnityEngine.AssetBundle, and the cast throws if the load task returned anything
            // else.
            if (taskResult.error == null)
            {
                // Загрузили бандл

                // Получаем из результата
                var loadedAssetBundle = (UnityEngine.AssetBundle)taskResult.data;

                // Добавляем бандл в список загруженных
                this._resourceController.AddBundle(loadedAssetBundle);
            }
        }

        #endregion
    }
}
