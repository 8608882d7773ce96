/*
 * Groups the transform and Spine animation handles that the end-of-level popup animates, and
 * exposes each one through IEndLevelPopupWindowAnimationComponents. Each handle sits in a
 * serialized wrapper field that is filled in the Unity inspector, and a matching get-only property
 * reads that wrapper's value. Dispose disposes all 23 wrappers and sets each to null, after which
 * every property returns null. Every step uses the null-conditional operator, so calling Dispose a
 * second time does nothing and throws nothing.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Serializable makes Unity store this plain class inline inside the component that owns it, so
    /// its fields appear as a nested block in that component's inspector.
    /// </summary>
    [Serializable]
    public class EndLevelPopupWindowAnimationComponents : IEndLevelPopupWindowAnimationComponents
    {
        /// <summary>
        /// UITransformComponentField wrappers yield ITransformComponent values and
        /// UISpineAnimatedField wrappers yield IUIAnimated values, as the properties below show.
        /// SerializeField lets Unity save and restore these private fields, which start as null in
        /// code.
        /// </summary>
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _plateTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _characterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _characterAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _labelTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _coverTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _walletLabelTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _starsAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _coinAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _startCoinsAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _effectAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _walletFrontAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _walletBackAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _walletCoinInEffectAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _walletCounterEffectAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _glowAnimation = default;
        /// <summary>
        /// This field has no '= default' initializer, but a reference-typed field starts as null
        /// anyway, the same as the fields that state it explicitly.
        /// </summary>
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _labelExcellentTransform;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _coinWithCounterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _coinInLastCounterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _continueButtonTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _coinsInPanelAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _starDisappearEffect = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _starsCounterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _coinsInPanelTransform = default;

        /// <summary>
        /// Each property unwraps its field with ?., so if the wrapper was never assigned or Dispose
        /// has nulled it, the result is null instead of an exception. Code that reads these after
        /// disposal must handle null.
        /// </summary>
        public ITransformComponent plateTransform => _plateTransform?.value;
        public ITransformComponent characterTransform => _characterTransform?.value;
        public IUIAnimated characterAnimation => _characterAnimation?.value;
        public ITransformComponent labelTransform => _labelTransform?.value;
        public ITransformComponent coverTransform => _coverTransform?.value;
        public ITransformComponent walletLabelTransform => _walletLabelTransform?.value;
        public IUIAnimated starsAnimation => _starsAnimation?.value;
        public IUIAnimated coinAnimation => _coinAnimation?.value;
        public IUIAnimated startCoinsAnimation => _startCoinsAnimation?.value;
        public IUIAnimated effectAnimation => _effectAnimation?.value;
        public IUIAnimated walletFrontAnimation => _walletFrontAnimation?.value;
        public IUIAnimated walletBackAnimation => _walletBackAnimation?.value;
        public IUIAnimated walletCoinInEffectAnimation => _walletCoinInEffectAnimation?.value;
        public IUIAnimated walletCounterEffectAnimation => _walletCounterEffectAnimation?.value;
        /// <summary>
        /// The properties are listed in a slightly different order from the fields, but each one
        /// reads only its own same-named field.
        /// </summary>
        public ITransformComponent labelExcellentTransform => _labelExcellentTransform?.value;
        public IUIAnimated glowAnimation => _glowAnimation?.value;
        public IUIAnimated coinsInPanelAnimation => _coinsInPanelAnimation?.value;
        public IUIAnimated starDisappearEffect => _starDisappearEffect?.value;
        public ITransformComponent coinWithCounterTransform => _coinWithCounterTransform?.value;
        public ITransformComponent coinInLastCounterTransform => _coinInLastCounterTransform?.value;
        public ITransformComponent continueButtonTransform => _continueButtonTransform?.value;
        public ITransformComponent starsCounterTransform => _starsCounterTransform?.value;
        public ITransformComponent coinsInPanelTransform => _coinsInPanelTransform?.value;

        /// <summary>
        /// Each wrapper's own Dispose runs first and its field is nulled right after, so no
        /// disposed wrapper stays reachable through this object.
        /// </summary>
        public void Dispose()
        {
            // Disposal follows its own order, not the order of declaration, and each pair touches
            // only one field. A new handle therefore needs both a Dispose call and a null
            // assignment added here, or its wrapper survives disposal.
            this._plateTransform?.Dispose();
            this._plateTransform = null;
            this._characterTransform?.Dispose();
            this._characterTransform = null;
            this._characterAnimation?.Dispose();
            this._characterAnimation = null;
            this._labelTransform?.Dispose();
            this._labelTransform = null;
            this._coverTransform?.Dispose();
            this._coverTransform = null;
            this._walletLabelTransform?.Dispose();
            this._walletLabelTransform = null;
            this._starsAnimation?.Dispose();
            this._starsAnimation = null;
            this._coinAnimation?.Dispose();
            this._coinAnimation = null;
            this._startCoinsAnimation?.Dispose();
            this._startCoinsAnimation = null;
            this._effectAnimation?.Dispose();
            this._effectAnimation = null;
            this._walletFrontAnimation?.Dispose();
            this._walletFrontAnimation = null;
            this._walletBackAnimation?.Dispose();
            this._walletBackAnimation = null;
            this._walletCoinInEffectAnimation?.Dispose();
            this._walletCoinInEffectAnimation = null;
            this._walletCounterEffectAnimation?.Dispose();
            this._walletCounterEffectAnimation = null;
            this._labelExcellentTransform?.Dispose();
            this._labelExcellentTransform = null;
            this._glowAnimation?.Dispose();
            this._glowAnimation = null;
            this._coinWithCounterTransform?.Dispose();
            this._coinWithCounterTransform = null;
            this._continueButtonTransform?.Dispose();
            this._continueButtonTransform = null;
            this._coinsInPanelAnimation?.Dispose();
            this._coinsInPanelAnimation = null;
            this._coinInLastCounterTransform?.Dispose();
            this._coinInLastCounterTransform = null;
            this._starDisappearEffect?.Dispose();
            this._starDisappearEffect = null;
            this._starsCounterTransform?.Dispose();
            this._starsCounterTransform = null;
            this._coinsInPanelTransform?.Dispose();
            this._coinsInPanelTransform = null;
        }
    }
}
