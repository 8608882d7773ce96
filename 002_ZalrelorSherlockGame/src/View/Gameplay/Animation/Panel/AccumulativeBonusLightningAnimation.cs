/*
 * Plays the "Activation" lightning of the accumulative bonus panel on a pooled spine UI object.
 * Setup must run first and hands over a shared pool list and a template spine object; otherwise
 * DoExecute fails through CheckIsSetupCompletedOrFail. Each run takes an instance from the pool
 * or, when none comes back, clones the template in place. When the clip ends the instance is
 * stopped, hidden and put back into the pool, and the task then succeeds or fails with the clip's
 * error.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel
{
    /// <summary>
    /// Анимация молний в панели накопительного бонуса.
    /// </summary>
    public class AccumulativeBonusLightningAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        #region Поля

        private IObjectManager _objectManager;
        private IUIAnimated _spineAnimated;
        /// <summary>
        /// Shared with the caller. Instances are added back after every run, so clones made here
        /// stay in the pool for later runs.
        /// </summary>
        private IList<IUIAnimated> _pull;
        /// <summary>
        /// Instance playing now; the completion handler needs it to return the right object to the
        /// pool.
        /// </summary>
        private IUIAnimated _currentAnimation;

        #endregion

        #region Конструкторы

        public AccumulativeBonusLightningAnimation(
            [NotNull] IObjectManager objectManager)
        {
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));

            _objectManager = objectManager;
        }

        #endregion

        #region Методы

        public void Setup(
            [NotNull] IList<IUIAnimated> pull,
            [NotNull] IUIAnimated spineAnimated)
        {
            if (pull == null) throw new ArgumentNullException(nameof(pull));
            if (spineAnimated == null) throw new ArgumentNullException(nameof(spineAnimated));

            _pull = pull;
            _spineAnimated = spineAnimated;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;

            // A null result is treated as an empty pool.
            var animated = _pull.Shift();
            if (animated == null)
            {
                // The casts require the template to be a UISpineAnimated. The clone gets the
                // template's parent, world position, local scale and rotation, so it appears
                // exactly over the template.
                var origTransform = ((UISpineAnimated)_spineAnimated).transform;
                animated = _objectManager.Instantiate((UISpineAnimated)_spineAnimated);
                var trans = ((UISpineAnimated)animated).transform;
                trans.SetParent(origTransform.parent);
                trans.position = origTransform.position;
                trans.localScale = origTransform.localScale;
                trans.rotation = origTransform.rotation;
            }

            // Pooled instances are stored deactivated, so they must be switched on before playing.
            animated.SetActive(true);
            _currentAnimation = animated;
            animated.Play("Activation", OnAnimationComplete);
        }

        /// <summary>
        /// The instance goes back to the pool before the outcome is reported, on success and on
        /// error alike.
        /// </summary>
        private void OnAnimationComplete(IResult animationResult)
        {
            _currentAnimation.Stop();
            _currentAnimation.SetActive(false);
            _pull.Add(_currentAnimation);

            if (animationResult.error == null)
            {
                Succeed();
            }
            else
            {
                // The clip's error is passed on as the cause, under a generic play-failed code.
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Activation lightning failed",
                    Lang.animationErrorPlayFailedMsg, animationResult.error);
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _spineAnimated = null;
            _objectManager = null;
            _pull = null;
        }

        #endregion
    }
}
