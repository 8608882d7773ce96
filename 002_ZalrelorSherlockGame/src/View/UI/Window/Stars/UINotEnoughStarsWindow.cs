using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Stars
{
    /// <summary>
    /// Too few stars for a mission action: the play button leads to a level that earns them.
    /// </summary>
    public class UINotEnoughStarsWindow : UIWindow<object>, IUINotEnoughStarsWindow
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIButtonField _playButton;

        public ITrigger playTrigger => _playButton?.value;

        public override SherlockWindow window => SherlockWindow.NotEnoughStars;

        public override string ToString() => $"{nameof(UINotEnoughStarsWindow)}{{name={name}}}";

        protected override void DoClearOnClosed()
        {
        }

        protected override void DoManagedDispose()
        {
            _playButton?.Dispose();
            _playButton = null;
        }
    }
}
