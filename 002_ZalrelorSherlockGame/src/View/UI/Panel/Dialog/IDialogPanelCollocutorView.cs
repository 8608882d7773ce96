/*
 * One speaker's side of the dialog panel: a name, and an emotion sprite with flags for whether it
 * is current and mirrored.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Dialog
{
    /// <summary>
    /// View панели диалога для собеседника
    /// </summary>
    public interface IDialogPanelCollocutorView : IUIComponentView
    {
        void SetName(string value);
        void SetEmotion(ISprite value, bool isCurrent, bool isMirror);
    }
}
