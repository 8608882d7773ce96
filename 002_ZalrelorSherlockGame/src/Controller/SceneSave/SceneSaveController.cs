/*
 * Keeps an in-memory scene save model for the current chapter and location, sends it to the game
 * service as JSON, and hands out the tasks that restore a scene from such data or by script. Setup
 * takes the collaborators and creates the model through the scene save factory. StashScene copies
 * the save data of every changed persistent entity into the model. Save stashes first, then
 * serializes the model and sends it to the game service. RestoreSceneTask applies saved data to
 * the scene and then calls StashScene again. The model's dictionary keeps entries across stashes
 * until the chapter or location changes.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class SceneSaveController : Controller, ISceneSaveController
    {
        #region deps

        [NotNull] private ISceneViewController _sceneViewController;
        [NotNull] private IChapterContoller _chapterContoller;
        [NotNull] private ILocationController _locationController;
        [NotNull] private ISerializationManager _serializationManager;
        [NotNull] private ITimeManager _timeManager;
        /// <summary>
        /// The controller owns both factories and the model and disposes them in DoManagedDispose;
        /// the other dependencies are only dropped.
        /// </summary>
        [NotNull, DisposeMode(DisposeModeType.Required)] private ISceneSaveFactory _sceneFactory;
        [NotNull, DisposeMode(DisposeModeType.Required)] private ISceneSaveTaskFactory _taskFactory;
        [NotNull] private IGameService _gameService;

        #endregion


        #region volatile data

        [NotNull, DisposeMode(DisposeModeType.Required)] private ISceneSave _sceneSave;

        #endregion

        protected override LogSection defaultLogSection
        {
            get { return LogSection.SceneSave; }
        }

        public void Setup(ISceneViewController sceneViewController, IChapterContoller chapterContoller,
                          ILocationController locationController, ISerializationManager serializationManager,
                          ITimeManager timeManager, ISceneSaveFactory sceneFactory, ISceneSaveTaskFactory taskFactory,
                          IGameService gameService)
        {
            if (sceneViewController == null) throw new ArgumentNullException("sceneViewController");
            if (chapterContoller == null) throw new ArgumentNullException("chapterContoller");
            if (locationController == null) throw new ArgumentNullException("locationController");
            if (serializationManager == null) throw new ArgumentNullException("serializationManager");
            if (sceneFactory == null) throw new ArgumentNullException("sceneFactory");
            if (taskFactory == null) throw new ArgumentNullException("taskFactory");
            if (gameService == null) throw new ArgumentNullException("gameService");

            _sceneViewController = sceneViewController;
            _chapterContoller = chapterContoller;
            _locationController = locationController;
            _serializationManager = serializationManager;
            _timeManager = timeManager;

            _sceneFactory = sceneFactory;
            _taskFactory = taskFactory;

            _gameService = gameService;

            _sceneSave = sceneFactory.CreateModel();

            SetupComplete();
        }

        public void StashScene()
        {
            // Entries are keyed by entity name. A later stash overwrites the entry for the same
            // name, and entities that did not change keep their older entries.
            var dataByName = _sceneSave.dataByName;

            var chapter = this._chapterContoller.currentChapter;
            var locationModel = this._locationController.currentLocation;
            var sceneView = this._sceneViewController.view;

            if (chapter == null) throw new InvalidOperationException("Can't stash scene when no currect chapter");

            if (locationModel == null)
                throw new InvalidOperationException("Can't stash scene when no currect location");

            if (sceneView == null) throw new InvalidOperationException("Can't stash scene when no currect sceneView");

            // Если сменили локацию, то сотрем данные
            if (_sceneSave.location != locationModel || _sceneSave.chapter != chapter)
            {
                // Moving to another chapter or location empties the dictionary before new entries
                // are added, so entries from the previous location are not kept.
                dataByName.Clear();

                _sceneSave.location = locationModel;
                _sceneSave.chapter = chapter;
            }

            var entities = sceneView.GetPersistentEntities();
            var l = entities.Count;

            var num = 0;
            for (int i = 0; i < l; i++)
            {
                var entity = entities[i];

                // Only entities flagged as changed are written, and their flag is reset so the
                // next stash skips them unless they change again. num counts the entries written;
                // for example, 2 changed entities out of 5 log "updated 2 entries".
                if (entity.isChanged)
                {
                    dataByName[entity.name] = entity.ToSaveData();
                    entity.ResetChanged();
                    num++;
                }
            }

            ULog.Info("StashScene: updated " + num + " entries");
        }

        public void Save()
        {
            // Stashing first puts pending entity changes into the model and fills in the chapter
            // and location. StashScene throws InvalidOperationException when any of them is
            // missing.
            this.StashScene();

            var data = new SceneSaveData();

            if (_sceneSave.chapter == null || _sceneSave.location == null)
            {
                var strs = new List<string>();
                if (_sceneSave.chapter == null) strs.Add("chapter is null");
                if (_sceneSave.location == null) strs.Add("location is null");
                ULog.Warn("Invalid save: " + string.Join(", ", strs));
                return;
            }

            data.season = _sceneSave.chapter.season;
            data.chapter = _sceneSave.chapter.num;
            data.locationUid = _sceneSave.location.uid;

            var dataByName = _sceneSave.dataByName;
            // Each entry is serialized to its own JSON string and stored in dataJson, so the outer
            // JSON carries those entries as strings; RestoreSceneTask parses them one by one.
            data.items = new PersistentItem[dataByName.Count];
            int i = 0;
            foreach (var kw in dataByName)
            {
                data.items[i++] = new PersistentItem()
                {
                    uid = kw.Key,
                    dataJson = _serializationManager.ToJson(kw.Value),
                };
            }

            string json;
            try
            {
                json = _serializationManager.ToJson(data);
            }
            catch (InvalidOperationException e)
            {
                // Only InvalidOperationException from serialization is wrapped with context here;
                // other exception types pass through unchanged.
                throw new InvalidOperationException("Can't generate save data JSON", e);
            }

            // Sending is asynchronous, so Save returns before the result arrives; OnSaveScene only
            // records the time or logs the error.
            _gameService.SaveScene(json, OnSaveScene);
        }

        /// <summary>
        /// Parses the JSON save and throws ArgumentException when its locationUid differs from the
        /// requested location, for example data saved for "hall" passed with "street". The returned
        /// task is set up but not started.
        /// </summary>
        public ITask<object> CreateRestoreScene(string locationUid, string data)
        {
            if (string.IsNullOrEmpty(locationUid))
            {
                throw new ArgumentNullOrEmptyException("locationUid", locationUid);
            }

            var serData = _serializationManager.FromJson<SceneSaveData>(data);
            if (serData.locationUid != locationUid)
            {
                throw new ArgumentException(
                    "Invalid data with location uid <" + serData.locationUid + "> for location <" + locationUid + ">",
                    "data");
            }

            return _taskFactory.CreateRestoreScene(serData);
        }

        /// <summary>
        /// Same as above without the location check; the data object is passed on as is.
        /// </summary>
        public ITask<object> CreateRestoreScene(SceneSaveData data)
        {
            return this._taskFactory.CreateRestoreScene(data);
        }

        /// <summary>
        /// Both script-related methods just forward to the task factory, which resolves the task
        /// and calls Setup with the investigation.
        /// </summary>
        public ITask<object> CreateRestoreSceneByScript(IInvestigation investigation)
        {
            return this._taskFactory.CreateRestoreSceneByScript(investigation);
        }

        public ITask<InvestigationScriptRestoreCallsData> CreateCollectScriptCallsByInvestigationProceed(
            IInvestigation investigation)
        {
            return _taskFactory.CreateCollectScriptCallsByInvestigationProceed(investigation);
        }

        protected override void DoManagedDispose()
        {
            _sceneViewController = null;
            _chapterContoller = null;
            _locationController = null;
            _serializationManager = null;
            _timeManager = null;

            _sceneFactory?.Dispose();
            _sceneFactory = null;
            _taskFactory?.Dispose();
            _taskFactory = null;
            _sceneSave?.Dispose();
            _sceneSave = null;

            _gameService = null;
        }

        private void OnSaveScene(IResult res)
        {
            if (res.error == null)
            {
                // lastSaveTime is set only on success, from the time manager's current time. A
                // failed save leaves it unchanged and is not retried.
                _sceneSave.lastSaveTime = _timeManager.currentTime;
            }
            else
            {
                ULog.Error("Scene save failed: " + res.error);
            }
        }
    }
}
