/*
 * Drives one investigation model through its whole life. Setup stores the collaborators, registers
 * this controller for speed-up purchase checkout and subscribes to mouse clicks. Assigning the
 * investigation property swaps the model listeners, and StartInvestigation or
 * InvestigationRestored then moves the model into the InProgress flow. Player operations check
 * that an action is the current action of an available mission, then run a task from the task
 * factory. The completion callbacks of those tasks check whether any available missions remain,
 * and if none do they add a next-chapter step or show an end-of-chapter alert. Timer actions are
 * followed through timer completion callbacks and scheduled push notifications, while hints for
 * newly available missions run as a UI sequence kept in _showMissions until it ends or is
 * cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.PushNotification;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Контроллер расследования.
    /// </summary>
    public class InvestigationController : Controller, IInvestigationController
    {
        /// <summary>
        /// Mission number whose completion starts preloading the following chapter. This happens
        /// when that mission completes during play and also when a restored investigation already
        /// has it completed.
        /// </summary>
        private const int PRELOAD_FIRST_CHAPTER_MISSION = 2;

        private IChapterContoller _chapterController;
        private IUIController _uiController;
        private IPurchaseController _purchaseController;
        private IProductStorageController _productStorageController;
        private IInputController _inputController;
        private INotebookController _notebookController;

        /// <summary>
        /// Current model. It is replaced only through the investigation property, so listeners on
        /// the old model come off before the field changes.
        /// </summary>
        private IInvestigation _investigation;

        /// <summary>
        /// Owned by this controller: DoManagedDispose disposes it, while most other collaborators
        /// are only set to null there.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IInvestigationFactory _investigationFactory;

        /// <summary>
        /// Builds the tasks this controller runs. It is disposed and cleared in DoManagedDispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)] private IInvestigationTaskFactory _taskFactory;

        private IPlayerController _playerController;

        private IWindowController _windowController;

        /// <summary>
        /// Hint sequence for the latest batch of newly available missions. It is kept so
        /// CancelShowMissions can interrupt and dispose it when a newer batch arrives, when it
        /// finishes, or when the controller is disposed.
        /// </summary>
        private ITaskSequence<object> _showMissions;

        /// <summary>
        /// Created on the first CreateShowActionWithTimerCompleteWindow call, then reused for every
        /// later mission. It is disposed with the controller.
        /// </summary>
        private IUIActionTimerCompleteWindow _actionTimerCompleteWindow;

        /// <summary>
        /// Created on the first CreateShowNotEnoughStarsWindow call and reused afterwards. It is
        /// disposed with the controller.
        /// </summary>
        private IUINotEnoughStarsWindow _notEnoughStarsWindow;

        private IAnalyticsController _analyticsController;
        private IOptionsController _optionsController;
        private IPushNotificationController _pushNotificationController;

        /// <summary>
        /// Raised on every assignment of the investigation property, including null, after the new
        /// value is stored.
        /// </summary>
        public event EventHandler NewInvestigation;
        /// <summary>
        /// Raised when the model's StateChanged fires, and when a tracked mission reports a change
        /// of isCompleted or currentAction.
        /// </summary>
        public event EventHandler InvestigationStateChanged;

        public IInvestigation investigation
        {
            get { return _investigation; }
            // Order matters here. RemoveModelListeners reads _investigation, so it must run before
            // the field is overwritten. Mission property handlers are cleared next, and only then
            // do NewInvestigation subscribers see the new value. Only StateChanged is attached at
            // this point; UpdatedAvailableMissions is attached later by PrepareInvestigation,
            // either on start or on restore.
            set
            {
                if (_investigation != null)
                {
                    RemoveModelListeners();
                }

                // Clears the handlers registered through AddPropertyChangedHandler, which
                // MissionBecameAvailable adds for missions of the previous model.
                RemoveAllPropertyChangedHandler();

                _investigation = value;
                NewInvestigation?.Invoke(this, EventArgs.Empty);

                if (value != null)
                {
                    value.StateChanged += InvestigationOnStateChanged;
                }
            }
        }

        /// <summary>
        /// Section used by Trace calls. ExtTrace writes to InvestigationExt instead.
        /// </summary>
        protected override Diagnostic.Logging.LogSection defaultLogSection
        {
            get { return Diagnostic.Logging.LogSection.Investigation; }
        }

        /// <summary>
        /// Установить контроллеры и фабрики, необходимые для работы расследования.
        /// </summary>
        /// <param name="chapterController">Контроллер глав.</param>
        /// <param name="uiController">Контроллер интерфейса.</param>
        /// <param name="playerController">Контроллер игрока.</param>
        /// <param name="windowController">Контроллер окон.</param>
        /// <param name="purchaseController">Контроллер покупок.</param>
        /// <param name="productStorageController">Контроллер продкуктов.</param>
        /// <param name="analyticsController">Контроллер аналитики.</param>
        /// <param name="inputController">Контроллер ввода.</param>
        /// <param name="notebookController">Контроллер блокнота.</param>
        /// <param name="optionsController">Контроллер настроек.</param>
        /// <param name="pushNotificationController">Контроллер pushNotification.</param>
        /// <param name="investigationFactory">Фабрика расследования.</param>
        /// <param name="taskFactory">Фабрика задач.</param>
        public void Setup(IUIController uiController, IChapterContoller chapterController,
                          IPlayerController playerController, IWindowController windowController,
                          IPurchaseController purchaseController, IProductStorageController productStorageController,
                          IAnalyticsController analyticsController, IInputController inputController,
                          INotebookController notebookController, IOptionsController optionsController,
                          IPushNotificationController pushNotificationController,
                          IInvestigationFactory investigationFactory, IInvestigationTaskFactory taskFactory)
        {
            // A null dependency fails here at once, before any field is assigned, so a failed
            // Setup leaves the controller without partial state.
            if (uiController == null) throw new ArgumentNullException(nameof(uiController));
            if (chapterController == null) throw new ArgumentNullException(nameof(chapterController));
            if (playerController == null) throw new ArgumentNullException(nameof(playerController));
            if (windowController == null) throw new ArgumentNullException(nameof(windowController));
            if (purchaseController == null) throw new ArgumentNullException(nameof(purchaseController));
            if (productStorageController == null) throw new ArgumentNullException(nameof(productStorageController));
            if (analyticsController == null) throw new ArgumentNullException(nameof(analyticsController));
            if (inputController == null) throw new ArgumentNullException(nameof(inputController));
            if (optionsController == null) throw new ArgumentNullException(nameof(optionsController));
            if (pushNotificationController == null) throw new ArgumentNullException(nameof(pushNotificationController));
            if (investigationFactory == null) throw new ArgumentNullException(nameof(investigationFactory));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));

            _chapterController = chapterController;
            _playerController = playerController;
            _uiController = uiController;
            _windowController = windowController;
            _analyticsController = analyticsController;
            _inputController = inputController;
            _notebookController = notebookController;
            _purchaseController = purchaseController;
            _productStorageController = productStorageController;
            _investigationFactory = investigationFactory;
            _taskFactory = taskFactory;
            _optionsController = optionsController;
            _pushNotificationController = pushNotificationController;

            // Registers this controller for checkout of SpeedUpAction items typed as
            // ISpeedUpActionTimerProduct. CreatePurchaseCheckout builds the task for such a
            // checkout.
            _purchaseController.RegisterCheckout<ISpeedUpActionTimerProduct>(PurchaseItemType.SpeedUpAction, this);

            // Clicks go to OnMouseClickHandler, which only reacts to timer markers.
            // DoManagedDispose removes this subscription.
            _inputController.onMouseClick += OnMouseClickHandler;

            // Methods that call CheckIsSetupCompleted depend on this call having run.
            SetupComplete();
        }

        #region StartInvestigation

        /// <summary>
        /// Начать расследование.
        /// </summary>
        public void StartInvestigation()
        {
            Trace("StartInvestigation");

            // The field is read once, so the checks and the task all use the same model.
            var inv = _investigation;
            if (inv == null) throw new InvalidOperationException("investigation is null.");
            // Only a NotStarted investigation can be started; an investigation already InProgress
            // must go through InvestigationRestored.
            if (inv.state != InvestigationState.NotStarted)
                throw new InvalidOperationException("Invalid investigation state " + inv.state + ". Should be: " +
                                                    InvestigationState.NotStarted + ".");

            if (inv.scriptRunner == null) throw new InvalidOperationException("Investigation script runner can't be null.");

            // On success OnStartInvestigation attaches the mission listener and sets the state to
            // InProgress. A failure is only logged, so the state stays NotStarted.
            ExecuteTask(_taskFactory.CreateStartInvestigation(inv),
                OnStartInvestigation);
        }
        #endregion

        /// <summary>
        /// Вызывается при востановлении расследования.
        /// </summary>
        public void InvestigationRestored()
        {
            Trace("InvestigationRestored");

            // Same single read as in StartInvestigation, but here the model must already be
            // InProgress.
            var inv = _investigation;

            if (inv == null) throw new InvalidOperationException("investigation is null.");
            if (inv.state != InvestigationState.InProgress)
                throw new InvalidOperationException("Invalid investigation state " + inv.state + ". Should be: " +
                                                    InvestigationState.InProgress + ".");
            if (inv.scriptRunner == null) throw new InvalidOperationException("Investigation script runner can't be null.");

            // The state is already InProgress, so only the available-missions listener is
            // attached. The state change done by InvestigationStarted is skipped.
            PrepareInvestigation();

            // Rebuilds the tracking that a running game sets up as missions become available:
            // product loading for timer actions, mission property handlers and timer callbacks.
            var availableMissions = inv.GetAvailableMissions();
            for (int i = 0, iMax = availableMissions.Count; i < iMax; i++)
            {
                var mission = availableMissions[i];
                MissionBecameAvailable(mission);

                var action = mission.currentAction;
                // Only started actions need timer handling. An action that has not started waits
                // for StartAction.
                if (action != null && action.isStarted)
                {
                    switch (action.type)
                    {
                        case MissionActionType.Simple:
                            break;

                        case MissionActionType.WithTimer:
                            var timer = action.timer;
                            if (timer != null)
                            {
                                // A running timer gets its completion callback and notification
                                // again. A stopped timer whose completion was never processed goes
                                // straight to OnMissionActionTimeUp, so its action still reaches
                                // the time-up task. A stopped timer with isTimerCompleted already
                                // set needs nothing.
                                if (timer.isRunning)
                                {
                                    AddActionTimer(action);
                                }
                                else if (!action.isTimerCompleted)
                                {
                                    OnMissionActionTimeUp(timer);
                                }
                            }

                            break;
                        default:
                            ULog.Error("InvestigationRestored: unhandler type <" + action.type + "> for started action");
                            break;
                    }
                }
            }

            // Scans all missions, not only available ones, because a completed mission is no
            // longer available. The break keeps it to a single preload.
            var missions = inv.missions;
            for (int i = 0, iMax = missions.Length; i < iMax; i++)
            {
                var mission = missions[i];
                if (mission.num == PRELOAD_FIRST_CHAPTER_MISSION && mission.isCompleted)
                {
                    // Добавляем первую главу заранее
                    PreloadNextChapter();
                    break;
                }
            }

            // When no available missions remain there are two cases. If the prize has not been
            // received, the completion task still has to run. Otherwise that task already ran, and
            // only the next-chapter step is added again.
            if (CheckInvestigationCompleted(_investigation))
            {
                // Проверяем, нужно ли выполнить задачу завершения расследования
                if (!inv.isGotPrize)
                {
                    var task = _taskFactory.CreateInvestigationCompleted(inv);

                    ExecuteTask(task, OnInvestigationCompleted);
                }
                else
                {
                    // Нужно добавить возможность перехода в следующую главу
                    AddNextChapterActionIfHasNextChapter();
                }
            }

            // The flag is true only when no mission is available. OnUpdatedAvailableMissions sets
            // it to false whenever new missions appear.
            _uiController.SetActionsShowed(availableMissions.Count == 0);
        }

        #region StartAction

        /// <summary>
        /// Начать выполнения действия действия миссии.
        /// </summary>
        public void StartAction(IMissionAction action)
        {
            // Throws unless the investigation is InProgress and the action is the current action
            // of some available mission.
            this.CheckActionForProceed(action);

            if (action.isStarted)
                throw new InvalidOperationException("Action already started");

            var player = _playerController.current;
            var inv = investigation;
            var mission = action.parent;

            if (inv == null || mission == null || player == null)
                throw new InvalidOperationException("Some of required values is null");


            Trace("StartAction " + this.ShortDesc(mission, action));

            // Stars are compared with the mission's actionCost before any task is built. With too
            // few stars only the not-enough-stars window runs and the action stays unstarted; for
            // example, cost 3 with 2 stars opens the window.
            if (player.stars < mission.actionCost)
            {
                ExecuteTask(CreateShowNotEnoughStarsWindow());
                return;
            }

            switch (action.type)
            {
                case MissionActionType.Simple:
                    ExecuteTask(
                        _taskFactory.CreateSimpleAction(inv, mission, action),
                        OnMissionActionDidComplete);

                    break;

                // No callback is passed, so the result of the next-chapter task is not checked
                // here.
                case MissionActionType.NextChapter:
                    ExecuteTask(
                        _taskFactory.CreateNextChapterActionTask(inv, mission, action),
                        null);

                    break;

                case MissionActionType.WithTimer:
                    // A timer action must not have a timer yet. After the start task,
                    // OnMissionActionWithTimerDidStart expects the timer to exist.
                    if (action.timer != null)
                        throw new ArgumentException("Timer already started", nameof(action));

                    ExecuteTask(
                        _taskFactory.CreateStartActionWithTimer(inv, mission, action),
                        OnMissionActionWithTimerDidStart);
                    break;

                default:
                    throw new ArgumentException("Unhandled value: " + action.type, nameof(action));
            }
        }
        #endregion


        #region CompleteAction

        /// <summary>
        /// Finishes a timer action whose time is up; clicks on timer markers call it. Requires
        /// isTimerCompleted and not isCompleted, then runs the completion task.
        /// OnMissionActionDidComplete then checks whether the investigation has ended.
        /// </summary>
        public void CompleteAction(IMissionAction action)
        {
            this.CheckActionForProceed(action);

            if (action.isCompleted) throw new ArgumentException("Action already completed", nameof(action));
            // This catches both an action whose timer is still running and an action that was
            // never started.
            if (!action.isTimerCompleted)
                throw new ArgumentException("Action should be in timer completed state", nameof(action));

            var inv = investigation;
            var mission = action.parent;
            if (inv == null || mission == null)
                throw new InvalidOperationException("Some of required values is null");

            Trace("CompleteAction " + this.ShortDesc(mission, action));

            ExecuteTask(_taskFactory.CreateActionWithTimerComplete(inv, mission, action),
                OnMissionActionDidComplete);
        }

        public void OpenActionTimerWindow(IMissionAction action)
        {
            // Only the action and its parent are checked here. The chapter check happens inside
            // CreateShowActionWithTimerCompleteWindow.
            if (action == null) throw new ArgumentNullException(nameof(action));
            if (action.parent == null) throw new ArgumentException("Action parent should be not null", nameof(action));

            try
            {
                // An InvalidOperationException from building or showing the window, such as a null
                // current chapter, is logged rather than passed on to the caller.
                _windowController.ShowWindow(CreateShowActionWithTimerCompleteWindow(action.parent));
            }
            catch (InvalidOperationException e)
            {
                ULog.Error("ActionWithTimerComplete window creation/showing failed: " + e.Message);
            }
        }

        public void SpeedUpTimer(IMissionAction action, ItemAcquireContext context)
        {
            this.CheckActionForProceed(action);

            if (action.type != MissionActionType.WithTimer)
                throw new ArgumentException("Invalid type <" + action.type + ">", nameof(action));

            // Rejects only actions that are neither started nor completed.
            if (!action.isStarted && !action.isCompleted)
                throw new ArgumentException("Action is not started", nameof(action));

            if (action.timer == null)
                throw new ArgumentException("Action has not timer", nameof(action));

            var mission = action.parent;
            // Analytics are sent only when the action has a parent mission. The timer is completed
            // either way.
            if (mission != null)
            {
                Trace("SpeedUpTimer " + this.ShortDesc(mission, action));
                _analyticsController.AcquireMissionActionSpeedUp(mission.num, mission.GetActionIndex(action), context);
            }

            // Completing the timer can reach OnMissionActionTimeUp through the callback that
            // AddActionTimer attached.
            action.timer.Complete();
        }
        #endregion

        public void ChangeLocation(ILocation location)
        {
            // A null location throws even without an investigation. With no investigation the call
            // does nothing more.
            if (location == null) throw new ArgumentNullException(nameof(location));

            Trace("ChangeLocation on " + location);

            _investigation?.ChangeLocation(location);
        }

        public ITask<object> CreateRunInvestigation()
        {
            // Passes straight through to the factory, with no setup or investigation checks.
            return _taskFactory.CreateRunInvestigation();
        }

        /// <summary>
        /// Создать задачу смены локации в расследовании, с анималкой перехода и подготовкой всего необходимого, если нужно.
        /// </summary>
        /// <param name="location">Локация, на которую нужно перейти.</param>
        /// <param name="setupTask">Задача для подготовки локации.</param>
        /// <returns></returns>
        public ITask<object> CreateChangeLocationInInvestigation(ILocation location, ITask<object> setupTask = null)
        {
            if (location == null) throw new ArgumentNullException(nameof(location));

            // Setup, the investigation and the current chapter are all checked before the task is
            // built, so a missing value throws now rather than when the task runs.
            CheckIsSetupCompleted();

            if (_investigation == null) throw new InvalidOperationException("Investigation is not defined");

            IChapter chapter = _chapterController.currentChapter;
            if (chapter == null) throw new InvalidOperationException("Chapter is not defined");

            return _taskFactory.CreateChangeLocationInInvestigation(chapter, _investigation, location, setupTask);
        }

        public ITask<object> CreateInvestigationCompletedTask()
        {
            // Valid only while InProgress, the same state CheckInvestigationCompleted requires.
            if (_investigation == null)
                throw new InvalidOperationException("InvestigationController current investigation hasn't been found!");
            if (_investigation.state != InvestigationState.InProgress)
                throw new InvalidOperationException("InvestigationController current investigation state (" +
                                                    _investigation.state + ") is inappropriate!");
            return _taskFactory.CreateInvestigationCompleted(_investigation);
        }

        public ITask<IEmbeddedScriptRunner> CreateInvestigationScriptsLoad(ushort season, ushort chapterNum)
        {
            return _taskFactory.CreateInvestigationScriptsLoad(season, chapterNum);
        }

        public ITask<object> CreateActionCompletedTask()
        {
            // Builds the completion task for the model's startingAction. Requires an InProgress
            // investigation that has such an action.
            if (_investigation == null)
                throw new InvalidOperationException("InvestigationController current investigation hasn't been found!");

            if (_investigation.startingAction == null)
                throw new InvalidOperationException("InvestigationController current action hasn't been found!");

            if (_investigation.state != InvestigationState.InProgress)
                throw new InvalidOperationException("InvestigationController current investigation state (" +
                                                    _investigation.state + ") is inappropriate!");

            return _taskFactory.CreateActionCompleted(_investigation.startingAction);
        }

        public ITask<object> CreateShowActionWithTimerCompleteWindow(IMission mission)
        {
            // The window is created once. Later calls reuse it, and the mission and chapter are
            // handed to the task separately.
            if (_actionTimerCompleteWindow == null)
            {
                _actionTimerCompleteWindow = _windowController.CreateWindow<IUIActionTimerCompleteWindow>(
                    _windowController.prefabProvider.actionTimerComplete);
            }

            IChapter chapter = _chapterController.currentChapter;
            // The window is created before this check, so it stays cached even if this call then
            // throws.
            if (chapter == null) throw new InvalidOperationException("Current chapter is null");

            return _taskFactory.CreateShowActionWithTimerCompleteWindow(mission, chapter, _actionTimerCompleteWindow);
        }

        public ITask<object> CreateShowNotEnoughStarsWindow()
        {
            if (_notEnoughStarsWindow == null)
            {
                // Created once and reused. StartAction shows it when the player's stars are below
                // the mission's actionCost.
                _notEnoughStarsWindow = _windowController.CreateWindow<IUINotEnoughStarsWindow>(
                    _windowController.prefabProvider.notEnoughStars);
            }

            return _taskFactory.CreateShowNotEnoughStarsWindow(_notEnoughStarsWindow);
        }

        public ITask<object> CreateInvestigationRestore()
        {
            // The exception names the public property, even though the check reads the field.
            if (_investigation == null)
                throw new ArgumentNullException(nameof(investigation));

            return _taskFactory.CreateInvestigationRestore(_investigation);
        }

        public ITask<object> CreateAddActionWithTimerMarkersOnLocation()
        {
            return _taskFactory.CreateAddActionWithTimerMarkersOnLocation();
        }

        public void SetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible, string reason)
        {
            CheckIsSetupCompleted();

            // The model itself is what the UI controller's show and hide calls receive.
            var chapter = _investigation;
            if (chapter == null)
                throw new InvalidOperationException("Current investigation not found.");

            var uiController = _uiController;

            // Each flag works on its own: null leaves that area as it is, true shows it, false
            // hides it. For example (null, false, reason) hides only the bottom elements. The
            // reason string goes with every show or hide call.
            if (isTopVisible != null)
            {
                if (isTopVisible.Value)
                {
                    uiController.ShowLocationScreenTopElements(chapter, reason, false);
                }
                else
                {
                    uiController.HideLocationScreenTopElements(chapter, reason);
                }
            }

            if (isBottomVisible != null)
            {
                if (isBottomVisible.Value)
                {
                    uiController.ShowLocationScreenBottomElements(chapter, reason, false);
                }
                else
                {
                    uiController.HideLocationScreenBottomElements(chapter, reason);
                }
            }
        }

        public ITask<object> CreateSetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible)
        {
            // Unlike the direct version, this does not require a current investigation when the
            // task is created.
            CheckIsSetupCompleted();
            return _taskFactory.CreateSetLocationScreenElementsVisibility(isTopVisible, isBottomVisible);
        }


        #region Purchase methods

        public ITask<object> CreatePurchaseCheckout(ISpeedUpActionTimerProduct purchaseable, string transactionUid)
        {
            // Only the product is checked. The transaction id is passed on as given.
            if (purchaseable == null) throw new ArgumentNullException(nameof(purchaseable));
            CheckIsSetupCompleted();
            return _taskFactory.CreateSpeedUpActionTimerProductCheckout(purchaseable, transactionUid);
        }
        #endregion

        protected override void DoManagedDispose()
        {
            // Pending mission hints are cancelled first, while the UI controller they use is still
            // referenced.
            CancelShowMissions();

            // Only the factories and the two cached windows are disposed. Other collaborators are
            // just dropped.
            _investigationFactory?.Dispose();
            _investigationFactory = null;

            _taskFactory?.Dispose();
            _taskFactory = null;

            _chapterController = null;
            _purchaseController = null;

            // RemoveModelListeners reads _investigation, so it runs before the field is cleared.
            // The field is then set directly, not through the property, so NewInvestigation is not
            // raised during disposal.
            if (_investigation != null)
            {
                RemoveModelListeners();
            }

            _investigation = null;
            _playerController = null;
            _windowController = null;

            _analyticsController = null;
            _productStorageController = null;

            _uiController = null;

            _actionTimerCompleteWindow?.Dispose();
            _actionTimerCompleteWindow = null;

            _notEnoughStarsWindow?.Dispose();
            _notEnoughStarsWindow = null;

            _optionsController = null;
            _pushNotificationController = null;

            // The mouse handler is removed before the input controller reference is dropped.
            if (_inputController != null)
            {
                _inputController.onMouseClick -= OnMouseClickHandler;
            }

            _inputController = null;
            _notebookController = null;
        }

        #region Callbacks

        private void OnStartInvestigation(IResult<object> result)
        {
            // Only success changes the model. On error the investigation stays NotStarted and the
            // error is logged.
            if (result.error == null)
            {
                InvestigationStarted();
            }
            else
            {
                HandleStartInvestigationError(result.error);
            }
        }

        private void OnInvestigationCompleted(ITaskResult<ITask<object>, object> res)
        {
            // After a successful completion task the next-chapter step follows. An error is only
            // logged.
            if (res.error == null)
            {
                Trace("OnInvestigationCompleted");
                AddNextChapterActionIfHasNextChapter();
            }
            else
            {
                HandleInvestigationCompletedError(res.error);
            }
        }

        /// <summary>
        /// Добавляем кнопку перехода в следующую главу, если есть следующая глава.
        /// </summary>
        /// <returns></returns>
        private bool AddNextChapterActionIfHasNextChapter()
        {
            // Returns true whenever a next chapter exists, whichever path is taken. After the
            // prologue the next-chapter task runs at once; otherwise a mission with a single
            // NextChapter action is added for the player. False means there is no further chapter
            // in the configured seasons.
            ExtTrace("AddNextChapterActionIfHasNextChapter");

            if (HasNextChapter())
            {
                if (!CheckIfPrologue(_investigation.chapter))
                {
                    Trace("Add Next chapter action");
                    AddNextChapterAction(_investigation);
                }
                else
                {
                    Trace("Run Next chapter task");
                    ExecuteTask(_chapterController.CreateNextChapter(),
                        OnNextChapter);
                }

                return true;
            }

            return false;
        }

        private bool CheckIfPrologue(IChapter chapter)
        {
            // The prologue is exactly season 1, chapter 0; any other season or number returns
            // false.
            return chapter.season == 1 && chapter.num == 0;
        }

        private void PreloadNextChapter()
        {
            // Nothing is preloaded when the investigation has no chapter.
            IChapter currentChapter = _investigation.chapter;
            if (currentChapter != null)
            {
                Trace("Preload first chapter");
                // Same season, next number; for example season 2, chapter 3 preloads season 2,
                // chapter 4.
                ushort chapterNum = (ushort)(currentChapter.num + 1);
                SeasonChapter chapter = new SeasonChapter(currentChapter.season, chapterNum);

                _chapterController.PreloadChapter(chapter);
            }
        }

        #endregion

        #region HandleErrors

        private void HandleStartInvestigationError(IError error)
        {
            // These handlers only log. Nothing done before the failed task is rolled back.
            ULog.Error("Start investigation error: " + error);
        }

        private void HandleDoActionError(IError error)
        {
            ULog.Error("Mission action failed: " + error);
        }

        private void HandleNextChapterError(IError error)
        {
            ULog.Error("Next chapter failed: " + error);
        }

        private void HandleInvestigationCompletedError(IError error)
        {
            ULog.Error("Investigation complete error: " + error);
        }

        #endregion

        private void InvestigationStarted()
        {
            // The listener is attached before the state changes, so an UpdatedAvailableMissions
            // event raised in response to the new state is already handled.
            PrepareInvestigation();
            _investigation.state = InvestigationState.InProgress;
        }

        private void PrepareInvestigation()
        {
            _investigation.UpdatedAvailableMissions += OnUpdatedAvailableMissions;
        }

        private void RemoveModelListeners()
        {
            // Detaches both model events and then timer callbacks. Mission property handlers are
            // cleared separately by the property setter.
            _investigation.UpdatedAvailableMissions -= OnUpdatedAvailableMissions;
            _investigation.StateChanged -= InvestigationOnStateChanged;

            // Every action of every mission is visited, not only available ones, because a timer
            // callback may remain on an action that is no longer current.
            var missions = _investigation.missions;
            if (missions != null)
            {
                for (int i = 0, iMax = missions.Length; i < iMax; i++)
                {
                    var mission = missions[i];
                    var actions = mission.actions;
                    if (actions != null)
                    {
                        for (int j = 0, jMax = actions.Length; j < jMax; j++)
                        {
                            var action = actions[j];
                            var timer = action.timer;
                            if (timer != null)
                            {
                                timer.RemoveOnCompleteCallback(OnMissionActionTimeUp);
                            }
                        }
                    }
                }
            }
        }

        private void OnUpdatedAvailableMissions(object sender, IReadOnlyList<IMission> missions)
        {
            // A null list is ignored, and an empty list changes nothing.
            if (missions == null) return;

            var chapter = _chapterController.currentChapter;

            if (chapter == null)
            {
                ULog.Error("Current chapter is null");
                return;
            }

            var count = missions.Count;
            if (count > 0)
            {
                // A newer batch replaces the previous hint sequence, interrupting it if it is
                // still running.
                CancelShowMissions();
                ITaskSequence<object> seq = _uiController.CreateShowMissionSequence();
                // Each mission in the batch gets tracking through MissionBecameAvailable and one
                // hint task, in list order. For example, two missions give a sequence of two
                // hints.
                for (int i = 0; i < count; i++)
                {
                    var mission = missions[i];
                    MissionBecameAvailable(mission);

                    ITask<object> item = _uiController.CreateShowNewMissionHint(missions[i],
                        chapter);

                    seq.Add(item);
                }

                if (seq is IAutoDisposableTask<object> autoDisposableTask)
                {
                    // Disposal of the sequence is left to CancelShowMissions, which runs when the
                    // sequence finishes, when it is replaced, or on dispose.
                    autoDisposableTask.manualDispose = true;
                }

                _showMissions = seq;
                seq.Execute(OnNewMissionsShowed);

                // The actions-shown flag is cleared every time new missions arrive.
                // InvestigationRestored sets it from the number of available missions.
                _uiController.SetActionsShowed(false);
            }
        }

        private void OnMissionActionDidComplete(ITaskResult<ITask<IMissionAction>, IMissionAction> res)
        {
            ExtTrace("OnMissionActionDidComplete: " + res);

            if (res.error == null)
            {
                // Shared by simple actions and timer completion. On success, if no available
                // missions remain, either a next-chapter step is prepared or, after the final
                // chapter, an end-of-chapter alert is shown.
                if (CheckInvestigationCompleted(_investigation))
                {
                    // Добавляем кнопку перехода в следующую главу
                    bool hasNext = AddNextChapterActionIfHasNextChapter();
                    if (!hasNext)
                    {
                        _windowController.ShowAlert(Localization.Generated.Lang.endChapterMessage.ToString(),
                            Localization.Generated.Lang.endChapterTitle.ToString(), null, true);
                    }
                }
            }
            else
            {
                HandleDoActionError(res.error);
            }
        }

        private void AddNextChapterAction(IInvestigation inv)
        {
            // Builds a mission numbered one past the current count; with 7 missions it becomes
            // mission 8. It holds a single NextChapter action and takes options.nextChapterStars
            // as its last argument.
            var action = _investigationFactory.CreateMissionAction(MissionActionType.NextChapter, 0,
                Localization.Generated.Lang.actionNextChapterButton.ToString(), null);

            var mission = _investigationFactory.CreateMission((ushort)(inv.missions.Length + 1),
                Localization.Generated.Lang.actionNextChapterTitle.ToString(),
                new ushort[] {0},
                new IMissionAction[] {action}, _optionsController.options.nextChapterStars);

            // Adding the mission to the model lets the player start the NextChapter action through
            // StartAction, which runs the next-chapter task.
            inv.AddMission(mission);
        }

        private bool HasNextChapter()
        {
            var opt = _optionsController.options;
            var chapter = _investigation.chapter;
            var season = chapter.season;

            // True when a later season exists, or when the chapter number is below the current
            // season's last chapter number at index season - 1. For example, with seasonsCount 2,
            // season 2 and lastSeasonChapterNum {5, 3}: chapter 2 gives 2 < 3, so true, and
            // chapter 3 gives false. The length check covers an array shorter than the season
            // number.
            return (season < opt.seasonsCount || (opt.lastSeasonChapterNum.Length >= season &&
                                                  chapter.num < opt.lastSeasonChapterNum[season - 1]));
        }

        private bool CheckInvestigationCompleted(IInvestigation inv)
        {
            // The investigation counts as finished only when it is InProgress with an empty
            // available list; any other state returns false.
            return inv.state == InvestigationState.InProgress &&
                   inv.GetAvailableMissions().Count == 0;
        }

        private void OnMissionActionWithTimerDidStart(ITaskResult<ITask<IMissionAction>, IMissionAction> res)
        {
            if (res.error == null)
            {
                // The started action comes back as the task's data, and its timer must exist by
                // now to be tracked.
                var action = res.data;
                if (action?.timer != null)
                {
                    AddActionTimer(action);
                }
                else
                {
                    ULog.Error("OnMissionActionWithTimerDidStart: " + (action == null ? "action" : "timer") +
                               " is null.");
                }
            }
            else
            {
                HandleDoActionError(res.error);
            }
        }

        private void AddActionTimer(IMissionAction action)
        {
            var timer = action.timer;
            if (timer != null)
            {
                // The completion callback links this timer to OnMissionActionTimeUp, which removes
                // it again once the time-up task is queued.
                timer.AddOnCompleteCallback(OnMissionActionTimeUp);

                // The notification id comes from the action, so OnMissionActionTimeUp can cancel
                // the same notification. timer.valueSeconds is passed with it.
                _pushNotificationController.ScheduleNotificationIfEnabled(
                    PushNotificationId.GetActionTimerComplete(action),
                    Localization.Generated.Lang.notifyActionTimerCompletedTitle,
                    Localization.Generated.Lang.notifyActionTimerCompletedMessage, timer.valueSeconds, null);
            }
            else
            {
                ULog.Error("AddActionTimer: timer is null.");
            }
        }

        private void OnMissionActionTimeUp(ITimer timer)
        {
            // Linear search: the timer is matched by reference against the current action of each
            // available mission. A timer on an action that is no longer current is not found.
            if (timer == null) return;

            // Простой линейный поиск. Если потребуется, можно оптимизировать.
            IMission mission = null;
            IMissionAction action = null;
            var missions = _investigation.GetAvailableMissions();
            for (int i = 0, iMax = missions.Count; i < iMax; i++)
            {
                var m = missions[i];
                var a = m.currentAction;

                if (a != null && a.timer == timer)
                {
                    mission = missions[i];
                    action = a;
                    break;
                }
            }

            if (action != null)
            {
                // The callback is removed before the task runs, so one timer leads to one time-up
                // task.
                timer.RemoveOnCompleteCallback(OnMissionActionTimeUp);

                ExecuteTask(_taskFactory.CreateActionWithTimerTimeUp(_investigation, mission, action));

                // Cancels the notification scheduled by AddActionTimer under the same
                // action-derived id.
                _pushNotificationController.CancelScheduledNotification(
                    PushNotificationId.GetActionTimerComplete(action));
            }
            else
            {
                // An unmatched timer keeps its callback and only produces a warning.
                ULog.Warn("OnMissionActionTimeUp: Can't find current action for timer " + timer);
            }
        }

        private void OnNextChapter(ITaskResult<ITask<IChapter>, IChapter> res)
        {
            // Success needs no handling here; only errors are logged.
            if (res.error != null)
            {
                HandleNextChapterError(res.error);
            }
        }

        private void OnNewMissionsShowed(ITaskResult<ITask<object>, object> result)
        {
            // The result is not checked. Success and interruption both release the sequence.
            CancelShowMissions();
        }

        private void CancelShowMissions()
        {
            if (_showMissions != null)
            {
                // The field is cleared before Interrupt and Dispose. If interrupting leads to
                // OnNewMissionsShowed, its nested call finds null and does not dispose the
                // sequence a second time.
                var sm = _showMissions;
                _showMissions = null;

                if (sm.isExecuting)
                {
                    sm.Interrupt();
                }

                sm.Dispose();
            }
        }

        #region Validation

        private void CheckActionForProceed(IMissionAction action)
        {
            var inv = investigation;

            // The null action is checked after the property read but before any model check.
            if (action == null) throw new ArgumentNullException(nameof(action));

            if (inv == null) throw new InvalidOperationException("There is no current investigation");
            if (inv.state != InvestigationState.InProgress)
                throw new InvalidOperationException("Invalid investigation state " + inv.state + ". Should be: " +
                                                    InvestigationState.InProgress + ".");

            IMission foundMission = null;
            var available = inv.GetAvailableMissions();
            // An action is accepted only if it is the current action of an available mission,
            // compared by reference. Earlier or later actions of the same mission are rejected.
            for (int i = 0, iMax = available.Count; i < iMax; i++)
            {
                var mission = available[i];
                if (mission.currentAction == action)
                {
                    foundMission = mission;
                    break;
                }
            }

            if (foundMission == null) throw new InvalidOperationException("Unavailable action");
        }
        #endregion

        #region Markers

        private void MissionBecameAvailable(IMission mission)
        {
            ExtTrace("MissionBecameAvailable: " + mission);

            // A mission with no current action still gets its property handler, so an action
            // assigned later is picked up.
            var action = mission.currentAction;
            if (action != null)
            {
                ActionBecameAvailable(action);
            }

            // This handler drives state events, action tracking and preloading until the mission
            // completes.
            AddPropertyChangedHandler(mission, OnMissionPropertyChanged);
        }

        private void ActionBecameAvailable(IMissionAction action)
        {
            ExtTrace("ActionBecameAvailable: " + action);

            // Если действие таймерное, то нужно добавить SpeedUp
            if (action.type == MissionActionType.WithTimer)
            {
                // For timer actions, the speed-up product for this action is loaded only if the
                // storage has none yet. Other action types need nothing.
                if (_productStorageController.GetProduct<ISpeedUpActionTimerProduct, IMissionAction>(PurchaseItemType.SpeedUpAction,
                        action) == null)
                {
                    ExecuteTask(_productStorageController.CreateLoadProductsWithTargets<ISpeedUpActionTimerProduct, IMissionAction>(
                        PurchaseItemType.SpeedUpAction, new IMissionAction[] {action}));
                }
            }
        }

        private void OnMissionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from anything other than a mission are ignored.
            if (!(sender is IMission mission)) return;
            ExtTrace("OnMissionPropertyChanged: " + mission + " (PropertyName: " + e.PropertyName + ")");

            // A new current action gets the same product check as one that was available from the
            // start.
            if (e.Has(nameof(mission.currentAction)))
            {
                var action = mission.currentAction;
                if (action != null)
                {
                    ActionBecameAvailable(action);
                }
            }

            // A change of isCompleted or currentAction raises InvestigationStateChanged.
            if (e.Has(nameof(mission.isCompleted), nameof(mission.currentAction)))
            {
                CallInvestigationStateChanged();

                if (mission.isCompleted)
                {
                    // A completed mission stops being tracked. Completing mission
                    // PRELOAD_FIRST_CHAPTER_MISSION also preloads the next chapter.
                    RemovePropertyChangedHandler(mission, OnMissionPropertyChanged);

                    if (mission.num == PRELOAD_FIRST_CHAPTER_MISSION)
                    {
                        // Добавляем первую главу заранее
                        PreloadNextChapter();
                    }
                }
            }
        }
        #endregion

        #region OnMouseClick logic

        private void OnMouseClickHandler(UnityEngine.Vector3 position, UnityEngine.Vector3 scrPosition, Game.View.IView view)
        {
            // Only timer markers are handled; clicks on other views are ignored.
            if (view is IUILocationTimerMarker marker)
            {
                var action = marker.missionAction;

                if (action != null)
                {
                    // This throws inside the click handler if the marker's action is not the
                    // current action of an available mission.
                    CheckActionForProceed(action);

                    // With a timer, a finished timer completes the action, a running one opens the
                    // timer window, and a stopped but uncompleted timer does nothing. Without a
                    // timer the notebook window opens.
                    if (action.timer != null)
                    {
                        if (action.isTimerCompleted)
                        {
                            CompleteAction(action);
                        }
                        else if (action.timer.isRunning)
                        {
                            OpenActionTimerWindow(action);
                        }
                    }
                    else
                    {
                        ExecuteTask(_notebookController.CreateShowWindow());
                    }
                }
                else
                {
                    ULog.Error("Error handle marker click. Action is null.");
                }
            }
        }
        #endregion

        private string ShortDesc(IMission mission, IMissionAction action)
        {
            // Gives the mission number and the action's index within that mission, for trace
            // messages.
            return "mission " + mission.num + " action " + mission.GetActionIndex(action);
        }

        private void ExtTrace(string message)
        {
            // Verbose trace in its own section, separate from the defaultLogSection used by Trace.
            Diagnostic.Logging.LogUtil.Trace(Diagnostic.Logging.LogSection.InvestigationExt, message);
        }

        private void InvestigationOnStateChanged(object sender, EventArgs e)
        {
            // Passes the model's StateChanged on as the controller-level event.
            CallInvestigationStateChanged();
        }

        private void CallInvestigationStateChanged()
        {
            // Raised with this controller as the sender, whichever source triggered it.
            InvestigationStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
