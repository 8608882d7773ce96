/*
 * A button that keeps an on/off state, flipped on each click while auto-switch is enabled. Setting
 * isOn, even to its current value, swaps the Image sprite between the active and default sprites.
 * It also sends Active or Common to the state switcher and invokes every registered value-changed
 * callback with this button. Awake records the Image's initial sprite as the default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Control;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    [RequireComponent(typeof(UnityEngine.UI.Image))]
    [RequireComponent(typeof(UIToggleButtonStateBehaviour))]
    public class UIToggleButton : UIButton, IUIToggleButton
    {
        /// <summary>
        /// Created on the first AddValueChangedCallback; removal before then is a no-op.
        /// </summary>
        private InvocationList<Action<IUIToggle>> _callbackList;

        private bool _isOn;
        
        [SerializeField] private bool _isAutoSwitch = true;
        
        private UnityEngine.UI.Image _image;
        [SerializeField] private UIToggleButtonStateBehaviourField _stateSwitcher;
        
        private Sprite _defaultButtonImage;
        [SerializeField] private Sprite _activeButtonImage;

        public UnityEngine.UI.Image imageComponent => _image;

        public Sprite activeButtonImage
        {
            get => _activeButtonImage;
            set => _activeButtonImage = value;
        }

        public Sprite defaultButtonImage
        {
            get => _defaultButtonImage;
            set => _defaultButtonImage = value;
        }

        public bool isOn
        {
            get => _isOn;
            // Always goes through SetOn, so assigning the same value still updates the sprite and
            // notifies callbacks.
            set => SetOn(value);
        }

        public bool isAutoSwitch
        {
            get => _isAutoSwitch;
            set => _isAutoSwitch = value;
        }

        public int orderIndex { get; set; }

        public void AddValueChangedCallback(Action<IUIToggle> value)
        {
            _callbackList ??= new InvocationList<Action<IUIToggle>>();
            _callbackList.Add(value);
        }

        public void RemoveValueChangedCallback(Action<IUIToggle> value)
        {
            _callbackList?.Remove(value);
        }
        
        protected override void OnClick()
        {
            // The state is flipped before base.OnClick, so anything run from there sees the new
            // value.
            if(isAutoSwitch) isOn = !_isOn;

            base.OnClick();
        }

        protected override void Awake()
        {
            _image = GetComponent<UnityEngine.UI.Image>();
            
            if (_image != null)
            {
                // The sprite present at Awake becomes the fallback shown when the button is off.
                _defaultButtonImage = _image.sprite;
            }
            
            base.Awake();
        }

        private void SetOn(bool value)
        {
            _isOn = value;
            
            UpdateImage();

            ValueDidChange(_isOn);
        }

        private void ValueDidChange(bool value)
        {
            _stateSwitcher?.value?.SetState(value ? UIToggleButtonState.Active : UIToggleButtonState.Common);
            
            _callbackList?.Invoke(InvokeAddValueChangedCallback);
        }

        private void InvokeAddValueChangedCallback(Action<IUIToggle> callback)
        {
            callback.Invoke(this);
        }

        private void UpdateImage()
        {
            // When on without an active sprite, the default sprite is shown. With neither sprite
            // set, the sprite is left as it is.
            if (_isOn && _activeButtonImage != null)
            {
                _image.sprite = _activeButtonImage;
            }
            else if(_defaultButtonImage != null)
            {
                _image.sprite = _defaultButtonImage;
            }
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            _callbackList?.Dispose();
            _callbackList = null;
            
            _stateSwitcher?.Dispose();
            _stateSwitcher = null;
        }
    }

    /// <summary>
    /// Serializable field type for holding a UIToggleButton behind IUIToggleButton.
    /// </summary>
    [Serializable]
    public class UIToggleButtonField : SerializableField<UIToggleButton, IUIToggleButton>
    {
    }
}
