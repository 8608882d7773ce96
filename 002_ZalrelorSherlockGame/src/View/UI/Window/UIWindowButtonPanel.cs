/*
 * Defines a window button panel component with no behaviour of its own, plus a serializable
 * wrapper referencing it as IUIWindowButtonPanel.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Button;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    public class UIWindowButtonPanel
        : UIComponent,
            IUIWindowButtonPanel
    {
        protected override void DoManagedDispose()
        {
        }
    }

    [Serializable]
    public class UIWindowButtonPanelField
        : SerializableField<UIWindowButtonPanel, IUIWindowButtonPanel>
    {
    }
}
