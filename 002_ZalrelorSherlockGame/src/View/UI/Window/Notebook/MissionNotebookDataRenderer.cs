/*
 * Shows one mission's current step in the notebook and turns presses of its action button into
 * calls on the action context. Changes to the mission's current action or title, and timer changes
 * on that action, all lead to UpdateView. UpdateView refreshes the progress bar, title and icon,
 * then picks one of four display states. SetState writes that state to the state behaviour and
 * relabels the button. OnActionButtonTriggered later reads the same state back to choose between
 * starting, speeding up or completing the action. At most one action is listened to at a time;
 * ChangeAction swaps it and dispose releases it.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using System.ComponentModel;
    using Zalrelor.Sherlock.Game.Controller.Investigation;
    using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
    using Zalrelor.Sherlock.Game.Model;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.Model.Timer;
    using Zalrelor.Sherlock.Game.View.Component.Data;
    using Zalrelor.Sherlock.Game.View.UI.Button;
    using Zalrelor.Sherlock.Game.View.UI.Image;
    using Zalrelor.Sherlock.Game.View.UI.Interaction;
    using Zalrelor.Sherlock.Game.View.UI.State;
    using Zalrelor.Sherlock.Game.View.UI.Text;
    using Zalrelor.Sherlock.Game.View.UI.Timer;
    using Zalrelor.Sherlock.Support.Extension;
    using Zalrelor.UnityCoreLib.Core.Logger;
    using JetBrains.Annotations;
    using UnityEngine;

    public class MissionNotebookDataRenderer : DataRenderer<IMission, IMissionActionContext>, IMissionNotebookRenderer
    {
        [SerializeField]
        UIMissionProgressBarField _progressBarField;

        [SerializeField]
        UIButtonWithCostField _actionButtonField;

        [SerializeField]
        UITextMeshProField _labelField;

        [SerializeField]
        UIImageField _missionImageField;

        [SerializeField]
        MissionNotebookRendererStateBehaviourField _stateBehaviour;

        /// <summary>
        /// Countdown display. UpdateView binds it to the action's running timer, or to a
        /// full-length preview before the action starts.
        /// </summary>
        [SerializeField]
        UICountDownTimerField _timer;

        /// <inheritdoc/>
        public IUITextMeshPro labelDisplay
        {
            get => _labelField?.value;
            set
            {
                if (_labelField == null)
                {
                    _labelField = new UITextMeshProField();
                }

                // A display assigned after data has arrived gets the title at once, without
                // waiting for the next data change.
                if (_data != null && value != null)
                {
                    value.text = _data.localizedTitle;
                }

                _labelField.value = value;
            }
        }

        public IUIMissionProgressBar progressBarDisplay
        {
            get => _progressBarField?.value;
            set
            {
                if (_progressBarField == null)
                {
                    _progressBarField = new UIMissionProgressBarField();
                }

                // Setup fills the bar from the mission right away. UpdateView may later hide it
                // when the mission has one action or fewer.
                if (_data != null && value != null)
                {
                    value.Setup(_data);
                }

                _progressBarField.value = value;
            }
        }

        public IUIButtonWithCost actionButtonDisplay
        {
            get => _actionButtonField?.value;
            set 
            {
                if (_actionButtonField == null)
                {
                    _actionButtonField = new UIButtonWithCostField();
                }
                else
                {
                    // The callback is removed from the previous button before the button is
                    // replaced, so a button that has been swapped out no longer triggers this
                    // renderer.
                    _actionButtonField.value?.RemoveTriggerCallback(OnActionButtonTriggered);
                }

                _actionButtonField.value = value;
                // UpdateView runs before the callback is attached, so the new button already
                // carries the label, cost and enabled state for the current action when it can
                // first be pressed.
                UpdateView();

                value?.AddTriggerCallback(OnActionButtonTriggered);
            }
        }

        public IUIImage missionImageDisplay
        {
            get => _missionImageField?.value;
            set
            {
                if (_missionImageField == null)
                {
                    _missionImageField = new UIImageField();
                }

                if (_data != null && value != null)
                {
                    // When iconRes is null, SetSprite receives null.
                    value.SetSprite(_data.iconRes?.data);
                }

                _missionImageField.value = value;
            }
        }

        /// <summary>
        /// Start adds the callback for a button serialized in the inspector; a button also set
        /// through the setter still holds it only once.
        /// </summary>
        public void Start()
        {
            actionButtonDisplay?.RemoveTriggerCallback(OnActionButtonTriggered);
            actionButtonDisplay?.AddTriggerCallback(OnActionButtonTriggered);
        }

        /// <inheritdoc/>
        protected override void OnDataChanged([CanBeNull] string propertyName = null)
        {
            // A null property name means a full refresh. Changes to any other mission property are
            // ignored here.
            if (propertyName == null || propertyName == nameof(IMission.currentAction) || propertyName == nameof(IMission.localizedTitle))
            {
                // Re-subscribing before UpdateView makes later timer changes on the new current
                // action refresh the view.
                ChangeAction(_data?.currentAction);

                UpdateView();
            }
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            // The callback is removed through the property before the field is disposed and
            // cleared, because after that the getter returns null.
            this.actionButtonDisplay?.RemoveTriggerCallback(OnActionButtonTriggered);

            _labelField?.Dispose();
            _labelField = null;

            _actionButtonField?.Dispose();
            _actionButtonField = null;

            _progressBarField?.Dispose();
            _progressBarField = null;

            _missionImageField?.Dispose();
            _missionImageField = null;

            _stateBehaviour?.Dispose();
            _stateBehaviour = null;

            _timer?.Dispose();
            _timer = null;

            // Detaches from the last listened action, so that action no longer calls back into
            // this renderer.
            ChangeAction(null);
        }

        private void OnMissionActionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only timer-related changes of the listened action, matched by Has against these
            // three names, cause a refresh.
            if (e.Has(nameof(IMissionAction.isTimerCompleted), nameof(IMissionAction.timer), nameof(IMissionAction.isTimeUpProceed)))
            {
                UpdateView();
            }
        }

        /// <summary>
        /// The action whose PropertyChanged is subscribed. It is kept apart from
        /// _data.currentAction so the handler can still be removed after the mission has moved on
        /// to another action.
        /// </summary>
        IMissionAction _listenedAction;
        private void ChangeAction([CanBeNull] IMissionAction action)
        {
            // The old subscription is dropped before the new one is added; calling with the same
            // action therefore leaves exactly one subscription.
            if (_listenedAction != null)
            {
                _listenedAction.PropertyChanged -= OnMissionActionPropertyChanged;
            }

            _listenedAction = action;

            if (_listenedAction != null)
            {
                _listenedAction.PropertyChanged += OnMissionActionPropertyChanged;
            }
        }

        private void OnActionButtonTriggered(ITrigger trigger)
        {
            var currentAction = _data?.currentAction;
            // Both the current action and the context are required. If either is missing, the
            // warning names the first missing item, checking the context before the mission.
            if (!(currentAction is null) && !(_context is null))
            {
                // This is the state written by SetState during UpdateView, so a press follows what
                // was last displayed.
                var currentState = _stateBehaviour?.value?.currentState;
                if (currentState.HasValue)
                {
                    var state = currentState.Value;
                    // Simple and TimerStart both start the action, TimerProceed opens the timer
                    // window for speeding up, and TimerComplete finishes the action.
                    if (state == MissionNotebookRendererState.Simple
                        || state == MissionNotebookRendererState.TimerStart)
                    {
                        _context.StartAction(currentAction);
                    }
                    else if (state == MissionNotebookRendererState.TimerProceed)
                    {
                        _context.OpenActionTimerWindow(currentAction);
                    }
                    else if (state == MissionNotebookRendererState.TimerComplete)
                    {
                        _context.CompleteAction(currentAction);
                    }
                    else
                    {
                        ULog.Error($"Can't proceed action button trigger: unknown type <{_stateBehaviour.value.currentState}>");
                    }
                }
                else
                {
                    // Reached when the state behaviour or its value is missing or has no current
                    // state; the press then only logs.
                    ULog.Error($"Can't proceed action button trigger: null state behaviour");
                }
            }
            else
            {
                if (_context is null)
                    ULog.Warn("Trigger action with null context");
                else if (_data is null)
                    ULog.Warn("Trigger action with null mission");
                else
                    ULog.Warn("Trigger action with null currentAction");
            }
        }

        private void SetState(MissionNotebookRendererState state, [NotNull] IMission mission, [NotNull] IMissionAction action)
        {
            _stateBehaviour?.value.SetState(state);

            var actionButtonDisplay = _actionButtonField?.value;
            if (actionButtonDisplay != null)
            {
                // The button starts enabled; only the TimerProceed and TimerComplete branches can
                // disable it.
                var interactable = true;

                // The price is cleared first, so only the speed-up case shows one; the other
                // states use the cost text instead.
                actionButtonDisplay.price = null;

                switch (state)
                {
                    case MissionNotebookRendererState.Simple:
                    case MissionNotebookRendererState.TimerStart:
                        actionButtonDisplay.label = action.localizedDoLabel;
                        // The cost shows the mission's actionCost as text.
                        actionButtonDisplay.cost = mission.actionCost.ToString();
                        break;

                    case MissionNotebookRendererState.TimerProceed:
                        actionButtonDisplay.label = Lang.missionActionSpeedUpBtnName.ToString();

                        var speedUpProduct = action.speedUpProduct;
                        // Speed-up is offered only when there is a product and a running timer.
                        // For example, a timer that is not running keeps the speed-up label but
                        // disables the button.
                        if (speedUpProduct != null && action.timer != null && action.timer.isRunning)
                        {
                            actionButtonDisplay.price = speedUpProduct.purchaseItem.price;
                        }
                        else
                        {
                            interactable = false;
                        }
                        break;

                    case MissionNotebookRendererState.TimerComplete:
                        actionButtonDisplay.label = Lang.missionActionCompleteBtnName.ToString();
                        actionButtonDisplay.cost = string.Empty;
                        // TimerComplete is also chosen when isTimeUpProceed is set. If
                        // isTimerCompleted is still false at that point, the button shows the
                        // complete label but stays disabled.
                        interactable = action.isTimerCompleted;
                        break;

                    default:
                        actionButtonDisplay.label = string.Empty;
                        actionButtonDisplay.cost = string.Empty;
                        break;
                }

                actionButtonDisplay.interactable = interactable;
            }
        }

        private void UpdateView()
        {
            var mission = _data;
            var action = mission?.currentAction;
            // Without a current action nothing is refreshed, and the display keeps whatever it
            // showed before.
            if (action == null)
            {
                return;
            }

            var progressBarDisplay = this.progressBarDisplay;
            if (progressBarDisplay != null)
            {
                // A null actions array makes the lifted comparison false, so the bar is hidden.
                // With 1 action the bar is hidden; with 3 it is set up and shown.
                if (mission.actions?.Length > 1)
                {
                    progressBarDisplay.Setup(mission);
                    progressBarDisplay.SetActive(true);
                }
                else
                {
                    progressBarDisplay.SetActive(false);
                }
            }

            if (_labelField?.value != null)
            {
                _labelField.value.text = mission.localizedTitle;
            }

            if (mission.iconRes?.data != null)
            {
                if (_missionImageField?.value != null)
                {
                    _missionImageField.value.SetSprite(mission.iconRes.data);
                }
            }

            // Timed actions pass through TimerStart, then TimerProceed, then TimerComplete as
            // their timer appears and finishes; every other action type uses Simple.
            if (action.type == MissionActionType.WithTimer)
            {
                if (action.timer != null)
                {
                    // A timer that has finished, or whose time-up is being processed, leads to
                    // TimerComplete; otherwise the timer is still counting.
                    if (action.isTimerCompleted || action.isTimeUpProceed)
                    {
                        SetState(MissionNotebookRendererState.TimerComplete, mission, action);
                    }
                    else
                    {
                        SetState(MissionNotebookRendererState.TimerProceed, mission, action);

                        if (_timer?.value != null)
                        {
                            // The countdown follows the action's live timer.
                            _timer.value.source = action.timer;
                        }
                    }
                }
                else
                {
                    // A timed action without a timer has not been started yet.
                    SetState(MissionNotebookRendererState.TimerStart, mission, action);

                    if (_timer?.value != null)
                    {
                        // A new TimerValue of totalTimerSeconds previews the full duration before
                        // the action starts.
                        _timer.value.source = new TimerValue(action.totalTimerSeconds);
                    }
                }
            }
            else
            {
                SetState(MissionNotebookRendererState.Simple, mission, action);
            }
        }
    }
    /// <summary>
    /// Serializable holder that lets the inspector reference this renderer through its interface.
    /// </summary>
    [System.Serializable]
    public class MissionNotebookRendererField : Zalrelor.Sherlock.Game.Component.SerializableField<MissionNotebookDataRenderer, IMissionNotebookRenderer>
    {
    }
}
