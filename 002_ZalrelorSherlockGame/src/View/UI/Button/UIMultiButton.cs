/*
 * A button whose colour-tint transition is applied to a set of extra Graphic components as well as
 * its target graphic. DoStateTransition picks the tint for the selection state from the ColorBlock
 * and multiplies it by colorMultiplier. It then cross-fades every graphic, instantly when
 * requested, and reports the interactability change in all cases.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    public class UIMultiButton : UIButton
    {
        [SerializeField] private Graphic[] _extraGraphics;
        
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            Color tintColor;

            switch (state)
            {
                case SelectionState.Normal:
                    tintColor = colors.normalColor;
                    break;
                case SelectionState.Highlighted:
                    tintColor = colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    tintColor = colors.pressedColor;
                    break;
                case SelectionState.Disabled:
                    tintColor = colors.disabledColor;
                    break;
                // Any other selection state is tinted black.
                default:
                    tintColor = Color.black;
                    break;
            }

            // Inactive objects skip the colour change but still reach InteractabilityChanged.
            if (gameObject.activeInHierarchy)
            {
                switch (transition)
                {
                    case Transition.ColorTint:
                        ColorTween(tintColor * colors.colorMultiplier, instant);
                        break;
                    default:
                        // Only ColorTint is handled; sprite swap or animation transitions throw
                        // while the object is active.
                        throw new NotSupportedException();
                }
            }

            InteractabilityChanged();
        }

        private void ColorTween(Color targetColor, bool instant)
        {
            // Without a target graphic the extra graphics are not tinted either.
            if (targetGraphic == null)
                return;

            // The last two arguments make the fade ignore time scale and include alpha.
            targetGraphic.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, true, true);

            if (_extraGraphics != null)
            {
                var length = _extraGraphics.Length;
                var duration = instant ? 0f : colors.fadeDuration;
                
                for (var i = 0; i < length; i++)
                {
                    _extraGraphics[i].CrossFadeColor(targetColor, duration, true, true);
                }
            }
        }
    }
    
    /// <summary>
    /// Serializable field type for holding a UIMultiButton behind IUIButton.
    /// </summary>
    [Serializable]
    public class UIMultiButtonField : SerializableField<UIMultiButton, IUIButton>
    {
    }
}
