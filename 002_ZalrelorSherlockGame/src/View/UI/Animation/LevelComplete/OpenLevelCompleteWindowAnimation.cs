/*
 * Plays the opening of the end-level popup. The plate drops in and bounces, the character slides
 * in from the side and plays its level-complete clip, the wallet appears, and the start coins and
 * effect show before the plate moves away. Setup stores the window and coin count and must run
 * before execution. DoExecute builds three DOTween sequences that start together and runs them in
 * parallel with an optional chain, which waits for the coins' event and then runs the wallet
 * animation. OnComplete puts the character, plate and label back to their starting state.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class OpenLevelCompleteWindowAnimation : Sherlock.Game.View.Animation.Animation
    {
        private IUIEndLevelPopupWindow _window;

        private IUIAnimationFactory _animationFactory;

        private IUIController _uiController;

        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// Resting positions captured in DoExecute; the tweens aim back at them, and OnComplete
        /// restores them.
        /// </summary>
        private Vector3 _characterPosition;

        private Vector3 _platePosition;

        private int _coins;

        /// <summary>
        /// Event from the start coins animation that the wallet animation waits for.
        /// </summary>
        const string COINS_FLOWN_EVENT = "CoinsFlown";

        public OpenLevelCompleteWindowAnimation([NotNull] IUIController uiController,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IUIAnimationFactory animationFactory)
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
        }

        public void Setup([NotNull] IUIEndLevelPopupWindow window, int coins)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));

            _window = window;
            _coins = coins;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // A missing UI view or missing animation components fails the task with a play error
            // before any tween is built.
            var uiView = _uiController.uiView;
            if (uiView == null)
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Canvas view not found!", Lang.animationErrorPlayFailedMsg);
                return;
            }
            
            var animationComponents = _window.animationComponents;
            if (animationComponents == null)
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "animationComponents is not defined!", Lang.animationErrorPlayFailedMsg);
                return;
            }

            // Offsets are pixel values for a 1920x1080 layout, scaled to the current UI view; a
            // 960x540 view gives X -584 and Y 608.5.
            const float characterInitialYOffset = 1217f; // offset px
            const float characterInitialXOffset = -1168f; // offset px
            var characterYOffset = characterInitialYOffset * uiView.height / 1080f;
            var characterXOffset = characterInitialXOffset * uiView.width / 1920f;

            var plateComponent = animationComponents.plateTransform;
            _platePosition = plateComponent?.position ?? Vector3.zero;
            var characterComponent = animationComponents.characterTransform;
            var characterAnimation = animationComponents.characterAnimation;
            _characterPosition = characterComponent?.position ?? Vector3.zero;
            var coinsAnimation = animationComponents.startCoinsAnimation;
            var walletAnimation = animationComponents.walletFrontAnimation;
            var effectAnimation = animationComponents.effectAnimation;
            var labelTransform = animationComponents.labelTransform;
            var coverTransform = animationComponents.coverTransform;
            var walletLabelTransform = animationComponents.walletLabelTransform;

            var sequence = DOTween.Sequence();
            var mainSequence = DOTween.Sequence();
            var plateSequence = DOTween.Sequence();
            var walletSequence = DOTween.Sequence();

            // Init values
            if (coinsAnimation != null)
            {
                // Optional parts start fully transparent and are shown later by zero-length alpha
                // tweens; a missing part is skipped.
                coinsAnimation.alpha = 0;
            }

            var factory = _animationFactory;
            var parallels = _commonTaskFactory.CreateParallels();

            if (walletAnimation != null)
            {
                walletAnimation.alpha = 0;
            }

            if (effectAnimation != null)
            {
                effectAnimation.alpha = 0;
            }

            if (walletLabelTransform != null)
            {
                walletLabelTransform.alpha = 0;
            }

            // Character part
            if (characterAnimation == null)
            {
                // A missing character animation is only logged, and the movement tweens still run.
                LogUtil.Error("Character animation for end level popup not found.", "EndLevelPopupWindowStageCompleteAnimation", nameof(DoExecute));
            }
            
            mainSequence.AppendCallback(() => {characterAnimation?.SetAnimationPosition("LevelCompleteStart", 0);});
            // The character jumps at once to the scaled X offset, keeping its Y with Z set to 0,
            // waits 0.62 s, then slides back over 0.30 s.
            mainSequence.Append(Move(characterComponent, new Vector3(characterXOffset, _characterPosition.y), 0f));
            mainSequence.AppendInterval(0.62f);
            mainSequence.Append(Move(characterComponent, _characterPosition, 0.30f));
            if (characterAnimation != null)
            {
                // Chains the Idle clip once the level-complete clip reports its result.
                mainSequence.AppendCallback(() => { characterAnimation.Play("LevelCompleteStart", (result) => { characterAnimation.Play("Idle", true, 1f, false, 0f); }); });
            }

            // Wallet part
            walletSequence.AppendInterval(0.50f); // 2.10 - 1.60 = 0.5
            if (walletAnimation != null)
            {
                // The wallet appears 0.5 s in and becomes visible at once through a zero-length
                // alpha tween.
                walletSequence.AppendCallback(() => { walletAnimation.Play(WalletAnimationId.APPEAR); });
                walletSequence.Append(DOTween.To(() => walletAnimation.alpha, a => walletAnimation.alpha = a, 1, 0));
            }

            // Plate part
            plateSequence.Append(Move(plateComponent, Vector3.up * characterYOffset, 0));
            // Starting from the absolute height Vector3.up * characterYOffset, the plate dips 70
            // below rest over 0.37 s, overshoots 16 above it over 0.26 s and settles over 0.1 s,
            // 0.73 s in total.
            plateSequence.Append(Move(plateComponent, _platePosition - Vector3.up * 70, 0.37f));
            plateSequence.Append(Move(plateComponent, _platePosition + Vector3.up * 16, 0.26f));
            plateSequence.Append(Move(plateComponent, _platePosition, 0.1f));

            // Coins
            if (coinsAnimation != null && effectAnimation != null)
            {
                // Coins and effect are activated and started once the plate has settled, then
                // shown at once.
                plateSequence.AppendCallback(() =>
                {
                    effectAnimation.SetActive(true);
                    coinsAnimation.SetActive(true);
                    coinsAnimation.Play("StartCoinsIn");
                    effectAnimation.Play("StartCoinsEffect");
                });
                plateSequence.Append(DOTween.To(() => coinsAnimation.alpha, a => coinsAnimation.alpha = a, 1, 0));
                plateSequence.Append(DOTween.To(() => effectAnimation.alpha, a => effectAnimation.alpha = a, 1, 0));
                
                // The wallet count animation runs only when both the coins and the effect exist,
                // and starts after the coins raise CoinsFlown.
                parallels.Add(_commonTaskFactory.Sequence(factory.CreateWaitForEvent(coinsAnimation, COINS_FLOWN_EVENT),
                    factory.CreateEndLevelPopupWindowWalletAnimation(_window, _coins)));
            }

            // Label
            if (labelTransform != null)
            {
                // The label fades out over 0.7 s; OnComplete sets its alpha back to 1.
                plateSequence.Append(DOTween.To(() => labelTransform.alpha, a => labelTransform.alpha = a, 0, 0.7f));
            }
            
            // The plate dips 100 below rest, then moves back to the absolute starting height. With
            // every optional part present, the plate sequence lasts 0.73 + 0.7 + 0.46 + 0.33 =
            // 2.22 s.
            plateSequence.Append(Move(plateComponent, _platePosition - Vector3.up * 100, 0.2f));
            plateSequence.Append(Move(plateComponent, Vector3.up * characterYOffset, 0.26f));
            if (coverTransform != null)
            {
                plateSequence.Append(DOTween.To(() => coverTransform.alpha, a => coverTransform.alpha = a, 1, 0.33f));
            }

            // The main and wallet sequences are joined at the start of the plate sequence, so all
            // three begin together. The plate sequence is the longest, so it sets the total
            // length.
            sequence.Append(plateSequence);
            sequence.Join(mainSequence);
            sequence.Join(walletSequence);

            var tweenAnimation = factory.CreateTweenAnimation(sequence);
            parallels.Add(tweenAnimation);

            // Completes only after both the tween animation and, when added, the coin event chain
            // have finished.
            ExecuteChildTaskAndComplete(parallels);
        }

        /// <summary>
        /// Moves the plate, which the tweens left at the starting height, and the character back to
        /// their captured positions. It also hides the start coins and restores the label alpha.
        /// </summary>
        protected override void OnComplete()
        {
            var animationComponents = _window.animationComponents;
            if (animationComponents != null)
            {
                animationComponents.startCoinsAnimation?.SetActive(false);
                var characterComponent = animationComponents.characterTransform;
                if (characterComponent != null)
                    characterComponent.position = _characterPosition;

                var plateComponent = animationComponents.plateTransform;
                if (plateComponent != null)
                    plateComponent.position = _platePosition;

                var labelTransform = animationComponents.labelTransform;
                if (labelTransform != null)
                    labelTransform.alpha = 1;
            }

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _animationFactory = null;
            _uiController = null;
            _commonTaskFactory = null;
            _window = null;
        }

        /// <summary>
        /// Tweens the position of any IPositionObject through its getter and setter; a zero time
        /// gives an instant jump.
        /// </summary>
        private Tween Move(IPositionObject obj, Vector3 to, float time)
        {
            return DOTween.To(() => obj.position, (p) => { obj.position = p; }, to, time);
        }
    }
}
