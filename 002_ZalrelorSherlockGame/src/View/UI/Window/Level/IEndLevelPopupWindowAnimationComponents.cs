/*
 * Groups the transforms and animations that animate the end-of-level popup, covering the plate,
 * the character, labels, coins, stars and wallet effects. It extends IDisposable, so whoever holds
 * it must dispose it when finished. Most members are marked CanBeNull.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Компоненты аниматора.
    /// </summary>
    public interface IEndLevelPopupWindowAnimationComponents : IDisposable
    {
        /// <summary>
        /// Members marked CanBeNull may return null, so animation code has to check each one before
        /// driving it.
        /// </summary>
        [CanBeNull]
        ITransformComponent plateTransform { get; }

        [CanBeNull]
        ITransformComponent characterTransform { get; }

        /// <summary>
        /// Character animation, paired with characterTransform above; either may be null on its
        /// own.
        /// </summary>
        [CanBeNull]
        IUIAnimated characterAnimation { get; }

        [CanBeNull]
        ITransformComponent labelTransform { get; }

        [CanBeNull]
        ITransformComponent coverTransform { get; }

        [CanBeNull]
        ITransformComponent walletLabelTransform { get; }

        [CanBeNull]
        ITransformComponent labelExcellentTransform { get; }

        [CanBeNull]
        ITransformComponent coinWithCounterTransform { get; }

        [CanBeNull]
        ITransformComponent coinInLastCounterTransform { get; }

        /// <summary>
        /// Unlike the transforms above, this one and the next two carry no CanBeNull mark.
        /// </summary>
        ITransformComponent continueButtonTransform { get; }

        ITransformComponent starsCounterTransform { get; }

        ITransformComponent coinsInPanelTransform { get; }

        /// <summary>
        /// Every animation from here on may be null, except starDisappearEffect.
        /// </summary>
        [CanBeNull]
        IUIAnimated starsAnimation { get; }

        [CanBeNull]
        IUIAnimated coinAnimation { get; }

        [CanBeNull]
        IUIAnimated startCoinsAnimation { get; }

        [CanBeNull]
        IUIAnimated effectAnimation { get; }

        [CanBeNull]
        IUIAnimated walletFrontAnimation { get; }

        [CanBeNull]
        IUIAnimated walletBackAnimation { get; }

        [CanBeNull]
        IUIAnimated walletCoinInEffectAnimation { get; }

        [CanBeNull]
        IUIAnimated walletCounterEffectAnimation { get; }

        [CanBeNull]
        IUIAnimated glowAnimation { get; }

        [CanBeNull]
        IUIAnimated coinsInPanelAnimation { get; }

        /// <summary>
        /// The only animation here without a CanBeNull mark.
        /// </summary>
        IUIAnimated starDisappearEffect { get; }

    }
}
