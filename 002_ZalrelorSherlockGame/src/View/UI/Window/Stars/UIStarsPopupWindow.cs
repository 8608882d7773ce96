namespace Zalrelor.Sherlock.Game.View.UI.Window.Stars
{
    /// <summary>
    /// Popup about the stars, opened from the stars panel; its close button closes it.
    /// </summary>
    public class UIStarsPopupWindow : UIWindow<object>, IUIStarsPopupWindow
    {
        public override SherlockWindow window => SherlockWindow.StarsPopup;

        public override string ToString() => $"{nameof(UIStarsPopupWindow)}{{name={name}}}";

        protected override void DoClearOnClosed()
        {
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
