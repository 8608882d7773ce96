/*
 * Exposes the window's two serialized buttons as triggers to the code that shows it, and releases
 * both buttons when the window is disposed.
 */
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Offer to turn on notifications: the "yes" and "later" buttons; the show task does the rest.
    /// </summary>
    public class UIEnableNotifyWindow : UIWindow<object>, IUIEnableNotifyWindow
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIButtonField _laterButton;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIButtonField _enableButton;

        /// <summary>
        /// Both triggers read null once the window is disposed, because disposal clears the button
        /// fields.
        /// </summary>
        public ITrigger laterTrigger => _laterButton?.value;
        public ITrigger enableTrigger => _enableButton?.value;

        public override SherlockWindow window => SherlockWindow.EnableNotify;

        public override string ToString() => $"{nameof(UIEnableNotifyWindow)}{{name={name}}}";

        /// <summary>
        /// There is nothing to reset on close; the buttons stay for the next showing.
        /// </summary>
        protected override void DoClearOnClosed()
        {
        }

        /// <summary>
        /// Each button field is disposed and then nulled, so a repeated dispose skips it through
        /// the null checks.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _laterButton?.Dispose();
            _laterButton = null;

            _enableButton?.Dispose();
            _enableButton = null;
        }
    }
}
