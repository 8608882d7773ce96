/*
 * Bug reporting window that exposes a description input, an email input and a send button as
 * read-only properties; it attaches no handlers itself.
 */
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.View.UI.Input;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.Util;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic
{
    public class UIBugReportingWindow :
        UIWindow<object>,
        IUIBugReportingWindow
    {
        [SerializeField]
        [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
        private UITextMeshProInputField _descriptionInput;

        [SerializeField]
        [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
        private UITextMeshProInputField _emailInput;

        [SerializeField]
        [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
        private UIButtonField _sendTrigger;

        /// <summary>
        /// Each getter returns null when its serialized field is missing or after disposal, so
        /// callers must check before use.
        /// </summary>
        public IUITextInput descriptionInput => _descriptionInput?.value;
        public IUITextInput emailInput => _emailInput?.value;
        public IUIButton sendTrigger => _sendTrigger?.value;

        public override SherlockWindow window => SherlockWindow.BugReporting;

        public override string ToString() => "UIBugReportingWindow{name=" + this.name + "}";

        protected override void DoClearOnClosed()
        {
        }

        /// <summary>
        /// Disposes and nulls all three fields.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _descriptionInput?.Dispose();
            _descriptionInput = null;

            _emailInput?.Dispose();
            _emailInput = null;

            _sendTrigger?.Dispose();
            _sendTrigger = null;
        }
    }
}
