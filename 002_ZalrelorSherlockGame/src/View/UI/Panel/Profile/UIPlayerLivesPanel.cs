/*
 * Shows the player's lives as an icon counter holding the count and the unlimited flag. Beside it,
 * the panel shows either a localized label or a countdown timer. It watches count, isRestoring and
 * isUnlimited rather than a single field, and refreshes only when both the injected timer and the
 * inherited display are present.
 */
#pragma warning disable 108 // It is intentional

using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Timer;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    public class UIPlayerLivesPanel : UIModelFieldDisplayPanel<IPlayerLives>, IUIPlayerLivesPanel
    {
        [SerializeField]
        private UICountDownTimerField _timerDisplay;

        public IUICountDownTimer timerDisplay
        {
            get => _timerDisplay?.value;
            // Follows the same once-only injection rule as valueDisplay; assigning a timer
            // triggers a refresh.
            set
            {
                if (_timerDisplay == null)
                    _timerDisplay = new UICountDownTimerField();
                else
                    throw new InvalidOperationException("Timer display already set");

                _timerDisplay.value = value;
                SourceChanged();
            }
        }

        #region Overrides of Object

        public override string ToString() => $"{nameof(UIPlayerLivesPanel)}{{}}";

        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion

        protected override void UpdateDisplay(IPropertyIconPanel display, IPlayerLives model)
        {
            // Without a timer nothing is updated, not even the icon counter.
            var timer = timerDisplay;
            if (timer == null) return;

            display.iconCounter.value = new InfCounterValue(model.isUnlimited, model.count);

            // When the lives are neither restoring nor unlimited, the timer is detached and
            // disabled and the localized playerLivesPanelLabelAll text is shown.
            if (!model.isRestoring && !model.isUnlimited)
            {
                timer.source = null;
                timer.isEnabled = false;
                display.text = Lang.playerLivesPanelLabelAll.ToString();
                return;
            }
            
            display.text  = string.Empty;
            timer.isEnabled = true;

            // When both flags are set, restoring takes priority and the restore timer is shown.
            if (model.isRestoring)
                timer.source = model.restoreTimer;
            else
                timer.source = model.unlimitedTimer;
        }

        /// <summary>
        /// Disposes the timer before the base class unsubscribes from the model.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _timerDisplay?.Dispose();
            _timerDisplay = null;

            base.DoManagedDispose();
        }

        /// <summary>
        /// Replaces the base single-field check. Changes to the timer objects alone do not trigger
        /// a refresh.
        /// </summary>
        protected override void OnSourcePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.Has(nameof(IPlayerLives.count), nameof(IPlayerLives.isRestoring),
                nameof(IPlayerLives.isUnlimited)))
            {
                SourceChanged();
            }
        }
    }

    [Serializable]
    public class UIPlayerLivesPanelField : SerializableField<UIPlayerLivesPanel, IUIPlayerLivesPanel> {}
}
