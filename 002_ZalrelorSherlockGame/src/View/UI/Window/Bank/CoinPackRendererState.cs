/*
 * Flags enum of coin pack renderer states; each member is its own bit, so values can be
 * OR-combined.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    /// <summary>
    /// Состояни рендерера монет.
    /// </summary>
    [Flags]
    public enum CoinPackRendererState
    {
        None = 0,
        Common = 1,
        Bestseller = 2,
        BestDeal = 4,
        LimitedOffer = 8
    }
}
