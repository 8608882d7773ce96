/*
 * Groups the location screen's UI: settings, play and notebook buttons, cash, lives and stars
 * panels, a cover, shadows, and a switch for showing actions.
 */
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Panel.Profile;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
    public interface ILocationScreenUIView : IUIComponentView
    {
        IUIButton settingsButton { get; }
        IUIButton playButton { get; }
        IUIButton notebookButton { get; }
        IUIPlayerCashPanel cashPanel { get; }
        IUIPlayerLivesPanel livesPanel { get; }
        IUIPlayerStarsPanel starsPanel { get; }
        /// <summary>
        /// The cover offers Show, Hide and a display mode.
        /// </summary>
        IUICover cover { get; }

        IUIComponentView shadows { get; }
        
        void SetActionsShowed(bool actionsShowed);
    }
}
