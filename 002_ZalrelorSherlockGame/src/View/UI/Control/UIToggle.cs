/*
 * Extends Unity's Toggle so game code can drive it through an interface, forwarding visibility,
 * position, scale and sibling order to its GameObject and Transform. In Awake the toggle
 * subscribes to its own onValueChanged event. Each change first sets every on-state behaviour to
 * the new value, then passes the toggle to the callbacks registered through
 * AddValueChangedCallback. Dispose releases the on-state field and the callback list and sets both
 * to null.
 */
using Zalrelor.UnityCoreLib.Core.Callback;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    public class UIToggle : Toggle, IUIToggle
    {
        /// <summary>
        /// Maps to the component's enabled flag, not to the GameObject's active state, which
        /// SetActive controls.
        /// </summary>
        public bool isEnabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        bool IUIToggle.isOn { get => isOn; set => isOn = value; }

        string IBehaviour.name { get => name; set => name = value; }
        public bool isSelfActive
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        public bool isActiveInHierarchy
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public Vector3 position
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        public float scaleX
        {
            get
            {
                return transform.localScale.x;
            }
            set
            {
                // localScale is a struct, so it is copied, one axis is changed, and the whole
                // vector is written back; assigning transform.localScale.x directly would not
                // compile.
                var t = transform;

                var scale = t.localScale;

                scale.x = value;

                t.localScale = scale;
            }
        }

        public float scaleY
        {
            get
            {
                return transform.localScale.y;
            }
            set
            {
                var t = transform;

                var scale = t.localScale;

                scale.y = value;

                t.localScale = scale;
            }
        }

        [SerializeField] private ToggleStateBehaviourArrayField _onState;
        private InvocationList<global::System.Action<IUIToggle>> _callbackList;

        public IToggleStateBehaviour[] onStates
        {
            get
            {
                return _onState?.values;
            }
            set
            {
                // The setter works only while _onState is null and throws otherwise, so if the
                // serialized field already holds an instance, setting onStates fails.
                if (_onState == null)
                    _onState = new ToggleStateBehaviourArrayField();
                else
                    throw new System.InvalidOperationException("OnStates already set");

                _onState.values = value;
            }
        }

        public int orderIndex
        {
            get
            {
                // The index among siblings under the same parent; in Unity UI, later siblings draw
                // on top.
                return transform.GetSiblingIndex();
            }
            set
            {
                transform.SetSiblingIndex(value);
            }
        }

        public void AddValueChangedCallback(global::System.Action<IUIToggle> value)
        {
            // The list is created on the first registration; Remove and ValueDidChange use ?. so
            // they do nothing before that or after Dispose.
            if (_callbackList == null)
                _callbackList = new InvocationList<global::System.Action<IUIToggle>>();

            _callbackList.Add(value);
        }

        public void RemoveValueChangedCallback(System.Action<IUIToggle> value)
        {
            _callbackList?.Remove(value);
        }

        protected override void Awake()
        {
            base.Awake();
            onValueChanged.AddListener(ValueDidChange);
        }

        private void ValueDidChange(bool value)
        {
            var onStates = this.onStates;

            if (onStates != null)
                for (int i = 0, cnt = onStates.Length; i < cnt; i++)
                    onStates[i].SetActive(value);

            // On-states are updated before callbacks run, so callbacks already see them matching
            // value; each callback is called with this toggle through
            // InvokeAddValueChangedCallback.
            _callbackList?.Invoke(InvokeAddValueChangedCallback);
        }

        private void InvokeAddValueChangedCallback(global::System.Action<IUIToggle> callback)
        {
            callback(this);
        }

        #region IDisposable Support

        public void Dispose()
        {
            // After this, onStates returns null and could be assigned again, because its guard
            // checks only for null.
            _onState?.Dispose();
            _onState = null;

            _callbackList?.Dispose();
            _callbackList = null;
        }

        #endregion
    }
}
