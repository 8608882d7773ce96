/*
 * Wraps the legacy InputField (marked obsolete in favour of the TextMeshPro variant) so text
 * changes reach subscribers through a callback list. Awake hooks the field's onValueChanged event.
 * On each change, the list's Invoke receives a delegate that hands the field's current text to a
 * callback. Dispose disposes the callback list first and then calls DoManagedDispose, which
 * subclasses can use for their own cleanup. RequireComponent makes Unity add a UIImage to the same
 * GameObject.
 */
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core.Callback;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Input
{
    [RequireComponent(typeof(Image.UIImage))]
    [Obsolete("Use UITextMeshProInput instead.")]
    public class UITextInput : InputField, IUITextInput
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
                // localScale is a struct copy, so the axis is set on a local copy and assigned
                // back.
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
        /// Toggles only this component, not the GameObject.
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
        /// Created along with the object, so callbacks can be registered before Awake runs.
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
            this._changeCallBackList?.Dispose();

            // Runs after the callback list is disposed, so subclass cleanup cannot rely on that
            // list.
            this.DoManagedDispose();
        }

        protected virtual void DoManagedDispose()
        {
            // NOTE: Переопределите этот метод для подчистки потомков.
        }

        protected override void Awake()
        {
            // Lets InputField finish its own setup before this listener is attached.
            base.Awake();

            this.onValueChanged.AddListener(this.OnValueChanged);
        }

        /// <summary>
        /// The event argument is not used; callbacks read this.text when they run.
        /// </summary>
        private void OnValueChanged(String value)
        {
            this._changeCallBackList.Invoke(this.InvokeValueChangeCallback);
        }

        private void InvokeValueChangeCallback(Action<string> valueChangeCallback)
        {
            // Reads the text at call time, so every callback in one Invoke pass sees the same
            // value unless a callback changes it.
            valueChangeCallback(this.text);
        }

        #region IBehaviour

        /// <summary>
        /// Explicit interface members forward to the inherited text and name.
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
