/*
 * A Unity UI button that adds a text label, a click sound, click callbacks and
 * interactability-change notifications on top of the engine's Button. Awake connects the engine's
 * onClick event to OnClick. OnClick plays the click sound through an IUISounds found on this
 * object or an ancestor, then passes this button to each registered trigger callback. Every visual
 * state transition runs InteractabilityChanged, which compares the current interactable flag with
 * a cached one and notifies the subclass and listeners only when it differs. Dispose releases the
 * callback lists and the label field, then runs the subclass hook.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Sound;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    public class UIButton : UnityEngine.UI.Button, System.IDisposable, ITrigger, IUIButton
    {
        /// <summary>
        /// Maps to the component's enabled flag, not the GameObject's active state, which SetActive
        /// controls.
        /// </summary>
        public bool isEnabled
        {
            get => base.enabled;
            set => base.enabled = value;
        }

        public float cornersRadius => _cornersRadius;

        public bool isSelfActive => gameObject.activeSelf;

        public bool isActiveInHierarchy => gameObject.activeInHierarchy;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public float scaleX
        {
            get => transform.localScale.x;
            set
            {
                // localScale returns a copy of the vector, so it is read, changed and written
                // back; one axis cannot be assigned in place.
                var t = transform;
                var scale = t.localScale;
                scale.x = value;
                t.localScale = scale;
            }
        }

        public float scaleY
        {
            get => transform.localScale.y;
            set
            {
                var t = transform;
                var scale = t.localScale;
                scale.y = value;
                t.localScale = scale;
            }
        }

        bool IUIButton.interactable
        {
            get => base.interactable;
            set => base.interactable = value;
        }

        string IBehaviour.name
        {
            get => base.name;
            set => base.name = value;
        }

        public string label
        {
            // The live text of the bound display comes first, then the cached text, then an empty
            // string, so a button with no display and no label set returns "".
            get => _tmpLabel?.value?.text ?? _labelText ?? string.Empty;
            set
            {
                // The text is cached even when no display is bound, so a display assigned later
                // through labelDisplay still receives it.
                _labelText = value;
                if (_tmpLabel?.value != null)
                {
                    _tmpLabel.value.text = value;
                }
                else
                {
                    ULog.Error($"{this}: Trying to set text, while textDisplay is not defined.");
                }
            }
        }

        public bool blockRaycasts
        {
            get
            {
                var canvasGroup = GetComponent<CanvasGroup>();
                // A button without a CanvasGroup counts as blocking raycasts.
                return canvasGroup == null || canvasGroup.blocksRaycasts;
            }
            set
            {
                // Because a missing group reads as true, setting true never adds a component, and
                // setting false adds a CanvasGroup only the first time it is needed.
                if (blockRaycasts != value)
                {
                    var canvasGroup = GetComponent<CanvasGroup>();
                    if (canvasGroup == null)
                    {
                        canvasGroup = gameObject.AddComponent<CanvasGroup>();
                    }

                    canvasGroup.blocksRaycasts = value;
                }
            }
        }

        public IUITextMeshPro labelDisplay
        {
            get => _tmpLabel?.value;
            set
            {
                if (_tmpLabel == null)
                {
                    _tmpLabel = new UITextMeshProField();
                }

                // The cached label text is pushed into the new display before binding it.
                // Assigning null unbinds the display, and label then falls back to the cached
                // text.
                if (_labelText != null && value != null)
                {
                    value.text = _labelText;
                }

                _tmpLabel.value = value;
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public Rect GetBounds()
        {
            return this.GetUIBoundsInWorldSpace(_boundsPadding);
        }

        public void AddTriggerCallback(TriggerDidExecuteCallback value)
        {
            _clickCallbackList.Add(value);
        }

        public void RemoveTriggerCallback(TriggerDidExecuteCallback value)
        {
            _clickCallbackList.Remove(value);
        }

        public void AddInteractabilityChangeCallback(Action<bool> value)
        {
            _interactabilityChangeInvocationList.Add(value);
        }

        public void RemoveInteractabilityChangeCallback(Action<bool> value)
        {
            _interactabilityChangeInvocationList.Remove(value);
        }

        public void Dispose()
        {
            // Null-conditional calls keep Dispose from throwing on fields that are already null.
            // _sounds is cleared, so any later PlaySound looks the component up again.
            _clickCallbackList?.Dispose();
            _tmpLabel?.Dispose();
            _tmpLabel = null;
            _interactabilityChangeInvocationList?.Dispose();
            _sounds = null;
            DoManagedDispose();
        }

        public override string ToString()
        {
            return $"UIButton{{name={name}}}";
        }

        #region Override

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            // Each selection state change passes through here, but listeners fire only when
            // interactable actually changes.
            base.DoStateTransition(state, instant);

            InteractabilityChanged();
        }

        protected override void Awake()
        {
            base.Awake();

            onClick.AddListener(OnClick);
        }

        #endregion

        #region Click

        protected virtual void OnClick()
        {
            // The sound plays before the callbacks run, so it is heard even if a callback disables
            // or hides the button.
            PlaySound(SoundEffect.ButtonClick);
            _clickCallbackList.Invoke(InvokeClickCallback);
        }

        private void InvokeClickCallback(TriggerDidExecuteCallback triggerDidExecuteCallback)
        {
            triggerDidExecuteCallback(this);
        }

        #endregion

        #region Interaction callback

        protected virtual void InteractabilityDidChange(bool newInteractable)
        {
        }

        protected void InteractabilityChanged()
        {
            // _prevInteractable starts false. If the button is interactable at its first
            // transition, prev is false and current is true, so listeners receive true once.
            var prevInteractable = _prevInteractable;
            _prevInteractable = interactable;
            if (interactable != prevInteractable)
            {
                InteractabilityDidChange(interactable);
                _interactabilityChangeInvocationList.Invoke(InvokeInteractabilityChangeCallback);
            }
        }

        protected virtual void DoManagedDispose()
        {
        }

        private void InvokeInteractabilityChangeCallback(Action<bool> interactabilityChangeCallback)
        {
            interactabilityChangeCallback(interactable);
        }

        #endregion

        #region Sounds

        private void PlaySound(SoundEffect effect)
        {
            // A found component is cached for later clicks. A failed lookup leaves _sounds null,
            // so it is retried and logged on every click.
            var sounds = _sounds ?? (_sounds = GetComponentInParent<IUISounds>());
            if (sounds != null)
            {
                sounds.Play(effect);
            }
            else
            {
                ULog.Error(
                    $"{this}: Can't play sound <{effect}> - IUISounds are not found.");
            }
        }

        #endregion

        private readonly InvocationList<TriggerDidExecuteCallback> _clickCallbackList =
            new InvocationList<TriggerDidExecuteCallback>();

        private readonly InvocationList<Action<bool>> _interactabilityChangeInvocationList =
            new InvocationList<Action<bool>>();

        [SerializeField] private float _cornersRadius = -1;

        private string _labelText;

        [SerializeField] private UITextMeshProField _tmpLabel;
        /// <summary>
        /// Passed to GetUIBoundsInWorldSpace by GetBounds to widen or shrink the reported
        /// world-space rectangle.
        /// </summary>
        [SerializeField] private float _boundsPadding;
        private bool _prevInteractable;

        private IUISounds _sounds;
    }
}
