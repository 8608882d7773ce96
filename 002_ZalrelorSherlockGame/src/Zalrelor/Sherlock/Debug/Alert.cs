/*
 * Shows a debug alert window: the prefab is loaded once from Resources and copied under the debug
 * canvas, then its title and message text are filled and its buttons are switched on by flags.
 * Show wraps the caller's callback so that any result first reaches that callback and then closes
 * the window. Confirm, Cancel and CloseWindow raise the private event with their Result. Closing
 * destroys the object, and OnDestroy then drops every subscriber.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.View.UI.Window;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Debug
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [ExcludeFromCodeCoverage]
    [System.Obsolete("Debug alert is not used anymore")]
    public class Alert : WindowView
    {
        /// <summary>
        /// Static cache shared by all alerts; it is loaded on the first Show and reused afterwards.
        /// </summary>
        private static Alert _alertPrefab;

        [SerializeField] private Text _titleText;
        [SerializeField] private Text _messageText;
        [SerializeField] private GameObject _closeButton, _okButton, _cancelButton, _buttonsPanel;

        /// <summary>
        /// Flags, so values combine: Ok | Cancel (3) shows both choice buttons, and None (0) shows
        /// no button at all.
        /// </summary>
        [System.Flags]
        public enum Result
        {
            None   = 0,
            Ok     = 1,
            Cancel = 2,
            Close  = 4
        }

        /// <summary>
        /// Shows only the close button and passes no callback.
        /// </summary>
        public static Alert Show(string message)
        {
            return Alert.Show("Информация", message, Result.Close, null);
        }

        public static Alert Show(string title, string message)
        {
            return Alert.Show(title, message, Result.Close, null);
        }

        public static Alert Show(string title, string message, Result buttonFlags, AlertResultCallBack onClose = null)
        {
            if (_alertPrefab == null)
                _alertPrefab = Resources.Load<Alert>("Prefabs/UI/Debug/Alert");

            // Nothing checks that the load succeeded before the prefab is copied.
            var window = Object.Instantiate<Alert>(_alertPrefab, DebugUI.instance.canvasTransform);
            window.title   = title;
            window.message = message;
            window.buttons = buttonFlags;
            
            // Rebuilds the layout now, so the window's size matches the new text in this same
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(window.transform as RectTransform);
            
            // The caller's callback runs before Close, so it still sees a live window.
            window.onClose = result =>
            {
                if (onClose != null)
                    onClose(result);
                window.Close();
            };

            return window;
        }

        /// <summary>
        /// Write-only, and each assignment adds a handler with += rather than replacing one, so
        /// setting it twice makes both run.
        /// </summary>
        public AlertResultCallBack onClose
        {
            set => _onClose += value;
        }

        public string title
        {
            // Returns an empty string when no Text component is assigned.
            get => _titleText != null ? _titleText.text : string.Empty;
            set
            {
                if (_titleText != null) _titleText.text = value;
            }
        }

        public string message
        {
            get => _messageText != null ? _messageText.text : string.Empty;
            set
            {
                if (_messageText != null) _messageText.text = value;
            }
        }

        /// <summary>
        /// Example: Ok | Close (5) shows the close button, the panel and Ok, and hides Cancel.
        /// Close alone (4) takes the else branch and hides the panel.
        /// </summary>
        public Result buttons
        {
            set
            {
                if (_closeButton != null)
                    _closeButton.SetActive((value & Result.Close) != 0);

                if ((value & (Result.Ok | Result.Cancel)) != 0)
                {
                    if (_buttonsPanel != null)
                        _buttonsPanel.SetActive(true);

                    if (_okButton != null)
                        _okButton.SetActive((value & Result.Ok) != 0);
                    if (_cancelButton != null)
                        _cancelButton.SetActive((value & Result.Cancel) != 0);
                }
                else
                {
                    // Hiding the panel hides both choice buttons together. With no panel they are
                    // switched off one by one, and both checks are false on this branch.
                    if (_buttonsPanel != null)
                        _buttonsPanel.SetActive(false);
                    else
                    {
                        if (_okButton != null)
                            _okButton.SetActive((value & Result.Ok) != 0);
                        if (_cancelButton != null)
                            _cancelButton.SetActive((value & Result.Cancel) != 0);
                    }
                }
            }
        }

        public void Confirm()
        {
            // Does nothing when there is no subscriber.
            if (_onClose != null) _onClose.Invoke(Result.Ok);
        }

        public void Cancel()
        {
            if (_onClose != null) _onClose.Invoke(Result.Cancel);
        }

        public void CloseWindow()
        {
            if (_onClose != null) _onClose.Invoke(Result.Close);
        }

        private event AlertResultCallBack _onClose;

        protected override void DoShow()
        {
        }

        protected override void DoClose()
        {
            // Destroying the object leads to OnDestroy, which clears the event.
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            _onClose = null;
        }
    }
}
