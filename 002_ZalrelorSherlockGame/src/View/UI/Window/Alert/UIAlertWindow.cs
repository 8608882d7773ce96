/*
 * Alert window that shows a title, a message, up to four option buttons and a close button, and
 * closes with a result naming the chosen option. Display parts are wired once, through serialized
 * fields or set-once properties. OnInitialize builds the option-to-button map and attaches click
 * handlers. Setup must run after that to fill the texts and show only the buttons allowed by the
 * availableOptions flags. Each click handler closes the window with its own AlertOption, and
 * disposal detaches the handlers before releasing the fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Alert
{
    public class UIAlertWindow :
        UIWindow<IResult<AlertOption>>,
        IUIAlertWindow
    {
        [SerializeField]
        private UIButtonField _okButton;

        [SerializeField]
        private UIButtonField _yesButton;

        [SerializeField]
        private UIButtonField _noButton;

        [SerializeField]
        private UIButtonField _cancelButton;

        [SerializeField]
        [DisposeMode(DisposeModeType.Required)]
        private UITextMeshProField _titleDisplay;

        [SerializeField]
        private UITextMeshProField _textDisplay;

        [SerializeField]
        private UIWindowButtonPanelField _buttonPanel;

        /// <summary>
        /// Maps Ok, Yes, No and Cancel to their buttons; built in OnInitialize from the buttons
        /// present at that moment, so a button assigned later is not in it. Null until
        /// initialization and after disposal.
        /// </summary>
        private Dictionary<AlertOption, IUIButton> _mainOptionButtons;

        public override SherlockWindow window => SherlockWindow.Alert;
        /// <summary>
        /// Each display property below allows a single assignment: the setter creates the backing
        /// field on first use and throws InvalidOperationException if the field object already
        /// exists.
        /// </summary>
        public IUIButton okButton
        {
            get => _okButton?.value;
            set
            {
                if (_okButton == null) _okButton = new UIButtonField();
                else throw new InvalidOperationException("OK button display already set");
                _okButton.value = value;
            }
        }

        public IUIButton yesButton
        {
            get => _yesButton?.value;
            set
            {
                if (_yesButton == null) _yesButton = new UIButtonField();
                else throw new InvalidOperationException("'Yes' button display already set");
                _yesButton.value = value;
            }
        }

        public IUIButton noButton
        {
            get => _noButton?.value;
            set
            {
                if (_noButton == null) _noButton = new UIButtonField();
                else throw new InvalidOperationException("'No' button display already set");
                _noButton.value = value;
            }
        }

        public IUIButton cancelButton
        {
            get => _cancelButton?.value;
            set
            {
                if (_cancelButton == null) _cancelButton = new UIButtonField();
                else throw new InvalidOperationException("Cancel button display already set");
                _cancelButton.value = value;
            }
        }

        public IUIWindowButtonPanel buttonPanel
        {
            get => _buttonPanel?.value;
            set
            {
                if (_buttonPanel == null) _buttonPanel = new UIWindowButtonPanelField();
                else throw new InvalidOperationException("Button panel display already set");
                _buttonPanel.value = value;
            }
        }

        public IUITextMeshPro titleDisplay
        {
            get => _titleDisplay?.value;
            set
            {
                if (_titleDisplay == null) _titleDisplay = new UITextMeshProField();
                else throw new InvalidOperationException("Alert title display already set");
                _titleDisplay.value = value;
            }
        }

        public IUITextMeshPro textDisplay
        {
            get => _textDisplay?.value;
            set
            {
                if (_textDisplay == null) _textDisplay = new UITextMeshProField();
                else throw new InvalidOperationException("Alert text display already set");
                _textDisplay.value = value;
            }
        }

        /// <summary>
        /// Fills the texts and shows or hides buttons by testing each option against
        /// availableOptions with a bitwise AND. Requires OnInitialize to have run, since it walks
        /// _mainOptionButtons.
        /// </summary>
        public void Setup(string localizedText, string localizedTitle, AlertOption availableOptions,
            IDictionary<AlertOption, string> buttonCaptions)
        {
            // Text and title must be non-empty and captions non-null; all three are checked before
            // any display changes.
            if (string.IsNullOrEmpty(localizedText))
                throw new ArgumentNullOrEmptyException(nameof(localizedText), localizedText);

            if (string.IsNullOrEmpty(localizedTitle))
                throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);

            if (buttonCaptions == null) throw new ArgumentNullException(nameof(buttonCaptions));

            if (this._textDisplay?.value != null)
                this._textDisplay.value.text = localizedText;

            if (this._titleDisplay?.value != null)
                this._titleDisplay.value.text = localizedTitle;

            // Example: availableOptions = Yes | No shows Yes and No with their captions, hides Ok
            // and Cancel, sets hasMainButtons and so shows the panel.
            var hasMainButtons = false;
            foreach (var pair in _mainOptionButtons)
            {
                var button = pair.Value;
                var option = pair.Key;
                var allowed = (option & availableOptions) != 0;
                // A missing button is skipped and does not count toward hasMainButtons, so if
                // every allowed button is missing the panel is hidden.
                if (button != null)
                {
                    button.SetActive(allowed);
                    if (allowed)
                    {
                        hasMainButtons = true;
                        var text = default(string);
                        // A missing caption only logs a warning; text stays null and the label
                        // becomes empty.
                        if (!buttonCaptions.TryGetValue(option, out text))
                        {
                            ULog.Warn("Caption for " + option + " button not set!");
                        }

                        button.label = text ?? string.Empty;
                    }
                }
            }

            buttonPanel?.SetActive(hasMainButtons);

            // The close button follows the Close flag alone, independent of the main buttons.
            closeButton?.SetActive((AlertOption.Close & availableOptions) != 0);
        }

        public override string ToString() => "UIAlertWindow{name=" + this.name + "}";

        /// <summary>
        /// Base initialization runs first; then the map is built and each existing button gets its
        /// click handler.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _mainOptionButtons = new Dictionary<AlertOption, IUIButton>()
            {
                {AlertOption.Ok, okButton},
                {AlertOption.Yes, yesButton},
                {AlertOption.No, noButton},
                {AlertOption.Cancel, cancelButton}
            };

            okButton?.AddTriggerCallback(OnOkButtonClicked);
            yesButton?.AddTriggerCallback(OnYesButtonClicked);
            noButton?.AddTriggerCallback(OnNoButtonClicked);
            cancelButton?.AddTriggerCallback(OnCancelButtonClicked);
        }

        protected override void DoClearOnClosed()
        {
        }

        protected override void DoManagedDispose()
        {
            _titleDisplay?.Dispose();
            _titleDisplay = null;

            _textDisplay?.Dispose();
            _textDisplay = null;

            _buttonPanel?.Dispose();
            _buttonPanel = null;

            // Handlers are removed through the properties while the fields still exist; once a
            // field is nulled its getter returns null and the removal would be skipped.
            okButton?.RemoveTriggerCallback(OnOkButtonClicked);
            yesButton?.RemoveTriggerCallback(OnYesButtonClicked);
            noButton?.RemoveTriggerCallback(OnNoButtonClicked);
            cancelButton?.RemoveTriggerCallback(OnCancelButtonClicked);

            _okButton?.Dispose();
            _okButton = null;

            _yesButton?.Dispose();
            _yesButton = null;

            _noButton?.Dispose();
            _noButton = null;

            _cancelButton?.Dispose();
            _cancelButton = null;

            _mainOptionButtons?.Clear();
            _mainOptionButtons = null;
        }

        /// <summary>
        /// Closing through the inherited close button reports AlertOption.Close as the result.
        /// </summary>
        protected override void OnCloseButtonClicked(ITrigger trigger)
        {
            Close(new Result<AlertOption>(AlertOption.Close), null);
        }

        /// <summary>
        /// Each option button closes the window with a result carrying its own option; the second
        /// argument is null in every handler here.
        /// </summary>
        private void OnOkButtonClicked(ITrigger trigger) => Close(new Result<AlertOption>(AlertOption.Ok), null);

        private void OnYesButtonClicked(ITrigger trigger) => Close(new Result<AlertOption>(AlertOption.Yes), null);

        private void OnNoButtonClicked(ITrigger trigger) => Close(new Result<AlertOption>(AlertOption.No), null);

        private void OnCancelButtonClicked(ITrigger trigger) => Close(new Result<AlertOption>(AlertOption.Cancel), null);
    }
}
