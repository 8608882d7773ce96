/*
 * Cover that shows or hides by toggling its own active state; it holds nothing, so dispose
 * releases nothing.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    [UsedImplicitly]
    public class VideoCover : UIComponent, IVideoCover
    {
        public VideoCover() : base()
        {
        }

        public void Show()
        {
            SetActive(true);
        }

        public void Hide()
        {
            SetActive(false);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
