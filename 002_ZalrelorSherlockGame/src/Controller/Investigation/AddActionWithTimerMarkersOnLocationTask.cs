/*
 * Places a timer marker on the current location for each unfinished WithTimer action of each
 * unfinished mission. For each such action it looks up a time marker point in the scene view by an
 * id built from the mission number and the action's index. It instantiates the location timer
 * marker prefab, copies the point's iso position, binds the marker to the action and registers it
 * with the scene view. Actions without a matching point get no marker and raise no error. The task
 * needs both the controller's investigation and the scene view. If either is missing, it fails
 * with a separate code for each.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача добавления маркеров действий с таймером на локацию.
    /// Должна выполняться после ApplyCompleteMissionActionOnLocation, так как
    /// каждый маркер тянется за TimerMarkerPoint, который может появиться только после выполнения этой задачи.
    /// </summary>
    public class AddActionWithTimerMarkersOnLocationTask : InvestigationTask
    {
        /// <summary>
        /// Mission number first, then the action's array index within that mission; for example,
        /// mission 3 with its action at index 1 gives "mission_action_3_1".
        /// </summary>
        const string POINT_ID = "mission_action_{0}_{1}";

        private IInvestigationController _investigationController;
        private IPrefabController _prefabController;
        private ISceneViewController _sceneViewController;
        private IObjectManager _objectManager;

        public AddActionWithTimerMarkersOnLocationTask([NotNull]IInvestigationController investigationController, [NotNull]IPrefabController prefabController, [NotNull]ISceneViewController sceneViewController, [NotNull]IObjectManager objectManager)
        {
            if (investigationController == null)
                throw new ArgumentNullException("investigationController");
            if (prefabController == null)
                throw new ArgumentNullException("prefabController");
            if (sceneViewController == null)
                throw new ArgumentNullException("sceneViewController");
            if (objectManager == null)
                throw new ArgumentNullException("objectManager");

            _investigationController = investigationController;
            _sceneViewController = sceneViewController;
            _prefabController = prefabController;
            _objectManager = objectManager;
        }

        protected override void DoExecute()
        {
            var investigation = _investigationController.investigation;
            var sceneView = _sceneViewController?.view;
            // The asset is resolved once and reused for every marker instantiated in the loops
            // below.
            var asset = Asset.LocationTimeMarker();
            if (investigation != null && sceneView != null)
            {
                var missions = investigation.missions;
                for (int i = 0, maxi = missions.Length; i < maxi; i++)
                {
                    var mission = missions[i];
                    // Completed missions are skipped as a whole, so none of their actions gets a
                    // marker, whatever the state of those actions.
                    if (!mission.isCompleted)
                    {
                        var actions = mission.actions;
                        for (int j = 0, maxj = actions.Length; j < maxj; j++)
                        {
                            var action = actions[j];
                            // j also builds the point id, so a marker matches its action's
                            // position in mission.actions.
                            if (!action.isCompleted && action.type == MissionActionType.WithTimer)
                            {
                                try
                                {
                                    var point = sceneView.GetEntityBehaviour<ITimeMarkerPoint>(String.Format(POINT_ID, mission.num, j));
                                    // A missing point means no marker for this action; the loop
                                    // simply moves on.
                                    if (point != null)
                                    {
                                        var go = _prefabController.InstantiatePrefab(asset, sceneView);
                                        var location = go.GetComponent<IUILocationTimerMarker>();
                                        // If the prefab lacks the marker component, the instance
                                        // is destroyed through the object manager and the action
                                        // stays without a marker while the loop continues.
                                        if (location != null)
                                        {
                                            location.isoPosition = point.isoPosition;
                                            location.Setup(action);
                                            
                                            sceneView.ViewAdded(location);
                                        }
                                        else
                                        {
                                            _objectManager.Destroy(go);
                                            ULog.Error("UILocationTimerMarker not found on prefab.");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception while building one marker is reported with the
                                    // UNKNOWN code and the location-update message.
                                    FailWithException(InvestigationErrorCode.UNKNOWN, "Create TimerLocationMarker fail!", Lang.investigationErrorCantUpdateLocationMsg, ex);
                                }
                            }
                        }
                    }
                }
                
                // This is also reached when no marker was created at all, for example when every
                // mission is already completed.
                Succeed();
            }
            else if (investigation == null)
            {
                FailWith(InvestigationErrorCode.INVESTIGATION_IS_NOT_SET,
                    "Investigation is null",
                    Lang.investigationErrorInvestigationIsNotSetMsg);
            }
            else
            {
                FailWith(InvestigationErrorCode.SCENE_VIEW_IS_NOT_SET,
                    "SceneView is null",
                    Lang.investigationErrorCantUpdateLocationMsg);
            }
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            _investigationController = null;
            _sceneViewController = null;
            _prefabController = null;
            _objectManager = null;
        }
    }
}
