/*
 * Dialog panel contract: shows a dialog line, exposes a skip-line icon and its click area, and
 * holds separate views for the left and right speakers.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Dialog
{
    /// <summary>
    /// Представление панели диалога
    /// </summary>
    public interface IDialogPanelView : IUIComponentView
    {
        IUIImage skipLineIconDisplay { get; }
        IClickableArea skipLineClickableArea { get; }
        void SetDialogLine(string value);
        IDialogPanelCollocutorView leftCollocutorView { get; }
        IDialogPanelCollocutorView rightCollocutorView { get; }
    }
}
