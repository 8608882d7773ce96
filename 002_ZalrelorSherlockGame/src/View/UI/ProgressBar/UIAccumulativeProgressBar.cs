using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.Model.Resources;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// Progress bar that shows progress as an image fill amount plus an optional icon.
    /// </summary>
    public class UIAccumulativeProgressBar : UIProgress, IUIAccumulativeProgressBar
    {
        [SerializeField]
        private UIImageField _scaleView;

        [SerializeField]
        private UIImageField _iconView;

        public IUIImage icon => _iconView?.value;
        public IUIImage scale => _scaleView?.value;

        public void SetIcon(ISprite sprite) => icon?.SetSprite(sprite);

        public void SetIcon(IResource<ISprite> resource)
        {
            if (icon != null)
            {
                icon.resource = resource;
            }
        }

        public override string ToString()
            => $"{nameof(UIAccumulativeProgressBar)}{{}}";

        /// <summary>
        /// Progress is already limited to 0..1 by the base class, which matches the fill amount
        /// range.
        /// </summary>
        protected override void ProgressDidChange(float value)
        {
            if (scale != null)
            {
                scale.fillAmount = value;
            }
        }

        /// <summary>
        /// Base disposal is not called here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _scaleView?.Dispose();
            _scaleView = null;

            _iconView?.Dispose();
            _iconView = null;
        }
    }
}
