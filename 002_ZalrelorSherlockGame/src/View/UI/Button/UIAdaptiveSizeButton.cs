/*
 * Button that, on every selection-state change, resizes its target graphic to the native size of
 * its current image and then matches its own RectTransform to that size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    public class UIAdaptiveSizeButton : UIButton
    {
        protected override void DoStateTransition(Selectable.SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);

            if (this.targetGraphic != null)
            {
                this.targetGraphic.SetNativeSize();
                if (this.transform is RectTransform selectable)
                {
                    selectable.sizeDelta = this.targetGraphic.rectTransform.sizeDelta;
                }
            }
        }
    }

}
