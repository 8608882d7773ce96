/*
 * Plays the accumulative bonus panel's activation animation as a step in the animation system. The
 * constructor finds the panel through the UI controller and throws at once if it is missing.
 * DoExecute starts the panel animation, and the panel's completion callback then reports success.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
    public class AccumulateBonusActivationAnimation : global::Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private IUIAccumulativeBonus _bonusPanel;
        
        public AccumulateBonusActivationAnimation([NotNull] IUIController uiController)
        {
            if (uiController == null) throw new ArgumentNullException("uiController");

            _bonusPanel = uiController.uiView?.locationScreen?.gameUiView.accumulativeBonusView;
            if (_bonusPanel == null)
            {
                throw new InvalidOperationException("Accumulative bonus panel can not be found.");
            }
        }

        protected override void DoExecute()
        {
            _bonusPanel.PlayActivationAnimation(OnAnimationComplete);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _bonusPanel = null;
        }

        private void OnAnimationComplete()
        {
            // A completion that arrives after interruption or disposal is ignored, so Succeed is
            // never called outside the working phase.
            if (!isWorkingPhase) return;

            Succeed();
        }
    }
}
