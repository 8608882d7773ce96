/*
 * End-of-level popup contract: Setup takes a star multiplier, SetState picks an EndLevelPopupState
 * stage, and coins are set through the property or SetCoins.
 */
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Интерфейс окна конца уровня.
    /// </summary>
    public interface IUIEndLevelPopupWindow : IUIWindow<object>
    {
        int coins { get; set; }

        [CanBeNull]
        IEndLevelPopupWindowAnimationComponents animationComponents { get; }

        /// <summary>
        /// May be null.
        /// </summary>
        [CanBeNull]
        ITrigger skipTrigger { get; }

        void Setup(int starMultiplier);
        void SetState(EndLevelPopupState value);
        void SetCoins(int value);
    }
}
