/*
 * Applies saved entity data to the scene's persistent entities, then stashes the scene and
 * completes on the next update tick. Setup supplies the SceneSaveData and an optional scene view.
 * Execution matches each saved item to a persistent entity by name, parses the item's JSON into
 * entry save data and hands that data to the entity. Afterwards it calls StashScene on the scene
 * save controller, registers for updates and succeeds on the following Update, and OnComplete
 * cancels that registration.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class RestoreSceneTask : TaskBase<object>,
                                    IUpdatable
    {
        #region injected

        [NotNull] private ISceneSaveController _sceneSaveController;
        [NotNull] private SceneSaveData _data;
        /// <summary>
        /// May be null; then no entity is restored, but the scene is still stashed.
        /// </summary>
        [CanBeNull] private ISceneView _sceneView;

        [NotNull] private ISerializationManager _serializationManager;
        [NotNull] private IUpdateManager _updateManager;

        #endregion

        #region volatile data

        private bool _waitForUpdate;

        #endregion

        public RestoreSceneTask([NotNull] ISceneSaveController sceneSaveController,
                                [NotNull] ISerializationManager serializationManager,
                                [NotNull] IUpdateManager updateManager)
        {
            if (sceneSaveController == null) throw new ArgumentNullException("sceneSaveController");
            if (serializationManager == null) throw new ArgumentNullException("serializationManager");
            if (updateManager == null) throw new ArgumentNullException("updateManager");

            _sceneSaveController = sceneSaveController;
            _serializationManager = serializationManager;
            _updateManager = updateManager;
        }

        protected override string errorDomain
        {
            get { return SceneSaveErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.SceneSave; }
        }

        public void Setup([NotNull] SceneSaveData data, [CanBeNull] ISceneView sceneView)
        {
            if (data == null) throw new ArgumentNullException("data");

            _data = data;
            _sceneView = sceneView;

            SetupComplete();
        }

        public void Update()
        {
            if (_waitForUpdate)
            {
                Trace("Succeed by Update");
                Succeed();
            }
            else
            {
                ULog.Warn("Update() when task is not wait for it.");
            }
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            var entities = _sceneView?.GetPersistentEntities();

            var items = _data.items;
            // With no view, no entity list or no items, the restore loop is skipped entirely and
            // execution goes straight to StashScene.
            if (entities != null && items != null)
            {
                for (int i = 0, len = items.Length; i < len; i++)
                {
                    var item = items[i];

                    IPersistentEntity entity = null;
                    // This is a linear search by name, so the cost is items times entities; if two
                    // entities share a name, the first one in the list wins.
                    for (int j = 0, len2 = entities.Count; j < len2; j++)
                    {
                        var curEntity = entities[j];
                        if (curEntity.name == item.uid)
                        {
                            entity = curEntity;
                            break;
                        }
                    }


                    if (entity != null)
                    {
                        Model.SceneSave.SaveData.IEntrySaveData saveData;

                        try
                        {
                            // item.dataJson is a JSON string nested inside the outer save JSON and
                            // is parsed on its own here.
                            saveData =
                                _serializationManager.FromJson<Model.SceneSave.SaveData.IEntrySaveData>(item.dataJson);
                        }
                        catch (Exception e)
                        {
                            // A parse failure ends the task with PARSE_JSON_DATA_FAILED. Entities
                            // restored from earlier items keep their new state, and StashScene is
                            // not reached.
                            var msg = "Failed to parse json: " + item.dataJson + " for entity <" + entity.name + ">.";
                            ULog.Error(msg + ": " + e);
                            FailWithException(SceneSaveErrorCode.PARSE_JSON_DATA_FAILED, msg,
                                              Localization.Generated.Lang.sceneSaveErrorParseJsonDataFailedMsg, e);
                            return;
                        }


                        try
                        {
                            entity.FromSaveData(saveData);
                        }
                        catch (Exception e)
                        {
                            // An exception thrown by the entity itself is handled the same way and
                            // reported as ENTITY_RESTORE_FAILED.
                            var msg = "Restore entity <" + entity.name + "> failed";
                            ULog.Error(msg + ": " + e);
                            FailWithException(SceneSaveErrorCode.ENTITY_RESTORE_FAILED, msg,
                                              Localization.Generated.Lang.sceneSaveErrorEntityRestoreFailedMsg, e);
                            return;
                        }
                    }
                    else
                    {
                        // A saved item with no matching entity is only logged, and the loop goes
                        // on. For example, items A and B with entities A and C restore A, log B
                        // and leave C untouched.
                        ULog.Error("Could not find persistent entity. Uid <" + item.uid + ">.");
                    }
                }
            }

            // The stash runs after the restore loop so it sees entity state after restoration.
            // StashScene throws InvalidOperationException when the controller has no current
            // chapter, location or scene view, and that exception propagates out of DoExecute.
            _sceneSaveController.StashScene();

            Trace("StashScene and RegisterForUpdate");
            _waitForUpdate = true;
            _updateManager.RegisterForUpdate(this);
        }

        /// <summary>
        /// Cancels the registration only if one was made, and clears the flag so later Update calls
        /// only warn.
        /// </summary>
        protected override void OnComplete()
        {
            if (_waitForUpdate)
            {
                _updateManager.CancelUpdate(this);
            }

            _waitForUpdate = false;

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _data = null;
            _sceneView = null;

            _serializationManager = null;
            _sceneSaveController = null;
            _updateManager = null;
        }
    }
}
