/*
 * Tints a set of UI Shadow effects to show whether a button can be pressed. When a button is
 * assigned, the component subscribes to the button's interactability changes and recolours at
 * once. Each later change then recolours every non-null shadow with either the interactable or the
 * disabled colour. Disposal unsubscribes and drops the references. Because of ExecuteInEditMode it
 * also runs in the editor.
 */
using System;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.UI.Button;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.Component.Effect
{
    [ExecuteInEditMode]
    public class ShadowInteractabilityIndicator : DisposableEntityBehaviour, IShadowInteractabilityIndicator
    {
        [SerializeField]
        private UIButtonField _button;

        [SerializeField]
        private Shadow[] _shadows;

        [SerializeField]
        private Color _interactableColor;

        [SerializeField]
        private Color _disabledColor;

        [CanBeNull]
        public IUIButton button
        {
            get => _button?.value;
            set
            {
                // The assignment is one-time: if the field already exists, even from
                // serialization, the setter throws instead of replacing the button.
                if (_button == null)
                {
                    _button = new UIButtonField();
                }
                else
                {
                    throw new InvalidOperationException("Button display already set");
                }

                if (value != null)
                {
                    // The callback is registered and the current state is applied before the
                    // button is stored, so the shadows match the button immediately.
                    value.AddInteractabilityChangeCallback(OnButtonInteractabilityChange);
                    UpdateShadows(value.interactable);
                }

                _button.value = value;
            }
        }

        public Shadow[] shadows
        {
            get => _shadows;
            set => _shadows = value;
        }

        public Color interactableColor
        {
            // Changing a colour does not repaint the shadows; the new colour is used at the next
            // interactability change or button assignment.
            get => _interactableColor;
            set => _interactableColor = value;
        }

        public Color disabledColor
        {
            get => _disabledColor;
            set => _disabledColor = value;
        }

        public override string ToString() => $"ShadowInteractabilityIndicator{{name={name}}}";

        protected override void DoManagedDispose()
        {
            // Unsubscribing keeps the button from calling back into this component after disposal.
            _button?.value?.RemoveInteractabilityChangeCallback(OnButtonInteractabilityChange);
            _button = null;
            _shadows = null;
        }

        private void OnButtonInteractabilityChange(bool interactable)
        {
            UpdateShadows(interactable);
        }

        private void UpdateShadows(bool interactable)
        {
            if (_shadows != null)
            {
                // For example, interactable false selects disabledColor for every shadow in the
                // array.
                var color = interactable ? interactableColor : disabledColor;
                var size = _shadows.Length;
                for (var i = 0; i < size; i++)
                {
                    var shadow = _shadows[i];
                    // Null slots in the serialized array are skipped rather than treated as
                    // errors.
                    if (shadow != null)
                    {
                        shadow.effectColor = color;
                    }
                }
            }
        }
    }
}
