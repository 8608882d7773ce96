/*
 * Animates adding a given number of lightning charges to the accumulative bonus panel, and
 * succeeds when the panel reports that its animation is done.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
    public class AccumulateLightningAnimation : global::Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private IUIAccumulativeBonus _bonusPanel;
        private int _count;

        public AccumulateLightningAnimation([NotNull] IUIController uiController, int count)
        {
            if (uiController == null) throw new ArgumentNullException("uiController");

            // The panel is looked up once here, so construction throws if the location screen or
            // bonus view is missing instead of failing later at execution.
            _bonusPanel = uiController.uiView?.locationScreen?.gameUiView.accumulativeBonusView;
            if (_bonusPanel == null)
            {
                throw new InvalidOperationException("Accumulative bonus panel can not be found.");
            }
            
            // The count is passed unchanged to the panel, with no range check.
            _count = count;
        }

        protected override void DoExecute()
        {
            _bonusPanel.AnimateAddLightning(_count, OnAnimationComplete);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _count = 0;
            _bonusPanel = null;
        }

        private void OnAnimationComplete()
        {
            // Late callbacks after interruption are dropped, and interruption itself does nothing
            // to stop the panel animation.
            if (!isWorkingPhase) return;

            Succeed();
        }
    }
}
