/*
 * Swaps a TextMeshPro label's shared font material between a normal and a disabled material to
 * follow a button's interactability. Enabling subscribes to the button's interactability callback
 * and applies the current state at once. Disabling or disposing unsubscribes, so the label tracks
 * the button only while this component is active.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Component;
using TMPro;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    public class UIButtonTextInteractabilityBehaviour : DisposableEntityBehaviour
    {
        public UIButton button;
        
        public TextMeshProUGUI target;

        public Material normalMaterial;

        public Material disabledMaterial;
        
        /// <summary>
        /// Copy of button taken at enable time. It is non-null exactly while a callback is
        /// registered, so removal uses the same instance that was subscribed.
        /// </summary>
        private IUIButton _button;

        public override string ToString()
        {
            return $"{nameof(UIButtonTextInteractabilityBehaviour)}{{}}";
        }

        protected override void DoManagedDispose()
        {
            this.RemoveButtonHandler();
        }

        private void OnEnable()
        {
            this._button = this.button;

            if (this._button != null)
            {
                this._button.AddInteractabilityChangeCallback(this.OnButtonInteractabilityChanged);

                // Applies the current state right away instead of waiting for the next change
                // callback.
                this.OnButtonInteractabilityChanged(this._button.interactable);
            }
        }

        private void OnButtonInteractabilityChanged(bool isInteractive)
        {
            // All three references must be set; otherwise the label's material is left unchanged.
            if (this.target != null && this.normalMaterial != null && this.disabledMaterial != null)
            {
                this.target.fontSharedMaterial = isInteractive ? this.normalMaterial : this.disabledMaterial;
            }
        }

        private void OnDisable()
        {
            this.RemoveButtonHandler();
        }

        private void RemoveButtonHandler()
        {
            if (this._button != null)
            {
                this._button.RemoveInteractabilityChangeCallback(this.OnButtonInteractabilityChanged);
                this._button = null;
            }
        }
    }
}
