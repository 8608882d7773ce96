using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Purchase
{
    /// <summary>
    /// Состояния окна покупки супервозможности.
    /// </summary>
    [Flags]
    public enum BoosterPurchaseWindowState
    {
        /// <summary>
        /// Flags, one bit per booster count (1, 2, 4). None (0) sets no state.
        /// </summary>
        None = 0,

        /// <summary>
        /// Окно покупки супервозможности.
        /// </summary>
        OneBooster = 1,

        /// <summary>
        /// Окно покупки супервозможностей.
        /// </summary>
        TwoBoosters = 2,

        /// <summary>
        /// Окно покупки супервозможностей.
        /// </summary>
        ThreeBoosters = 4
    }
}
