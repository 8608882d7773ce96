/*
 * Wraps a TextMeshPro input field so text changes reach subscribers through a callback list. Awake
 * attaches a listener to the field's onValueChanged event. On each change, a delegate passed to
 * the list's Invoke gives each callback the field's current text. Dispose releases the list and
 * then calls the overridable DoManagedDispose hook. RequireComponent makes Unity add a UIImage to
 * the same GameObject.
 */
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core.Callback;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Input
{
    [RequireComponent(typeof(Image.UIImage))]
    public class UITextMeshProInput : TMPro.TMP_InputField, IUITextInput
    {
        /// <summary>
        /// The `new` keyword hides any inherited member with this name. This one reads and writes
        /// the transform's world position.
        /// </summary>
        public new Vector3 position
        {
            get { return this.transform.position; }
            set { this.transform.position = value; }
        }

        public float scaleX
        {
            get { return this.transform.localScale.x; }
            set
            {
                // The scale is copied, one axis is changed, and the copy is written back, because
                // localScale returns a Vector3 value.
                var trans = this.transform;
                var scale = trans.localScale;
                scale.x = value;
                trans.localScale = scale;
            }
        }

        public float scaleY
        {
            get { return this.transform.localScale.y; }
            set
            {
                var trans = this.transform;
                var scale = trans.localScale;
                scale.y = value;
                trans.localScale = scale;
            }
        }

        /// <summary>
        /// Affects the component's enabled flag only; the GameObject stays active.
        /// </summary>
        public new bool isEnabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public bool isSelfActive
        {
            get { return this.gameObject.activeSelf; }
        }

        public bool isActiveInHierarchy
        {
            get { return this.gameObject.activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>
        /// The field initializer creates the list with the object, so subscribing before Awake is
        /// possible.
        /// </summary>
        private readonly InvocationList<Action<string>> _changeCallBackList =
            new InvocationList<Action<string>>();

        public void AddChangeTextCallback(Action<string> value)
        {
            this._changeCallBackList.Add(value);
        }

        public void RemoveChangeTextCallback(Action<string> value)
        {
            this._changeCallBackList.Remove(value);
        }

        public void Dispose()
        {
            // The list is disposed before the subclass hook runs.
            this._changeCallBackList?.Dispose();

            this.DoManagedDispose();
        }

        /// <summary>
        /// Empty here; subclasses override it to release their own state during Dispose.
        /// </summary>
        protected virtual void DoManagedDispose()
        {
            // NOTE: Переопределите этот метод для подчистки потомков.
        }

        protected override void Awake()
        {
            // The base TMP_InputField Awake runs before the value-changed listener is added.
            base.Awake();

            this.onValueChanged.AddListener(this.OnValueChanged);
        }

        /// <summary>
        /// Drops the passed value and relies on this.text, which is read for each callback.
        /// </summary>
        private void OnValueChanged(String value)
        {
            this._changeCallBackList.Invoke(this.InvokeValueChangeCallback);
        }

        private void InvokeValueChangeCallback(Action<string> valueChangeCallback)
        {
            // Each registered callback receives the text as it is when that callback runs.
            valueChangeCallback(this.text);
        }

        #region IBehaviour

        /// <summary>
        /// Explicit interface members pass through to the inherited text and object name.
        /// </summary>
        string IUITextInput.text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        string IBehaviour.name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        #endregion
    }
}
