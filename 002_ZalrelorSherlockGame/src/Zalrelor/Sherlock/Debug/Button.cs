/*
 * Creates debug buttons from a prefab that is loaded once, places them under the debug canvas, and
 * sets their position, label and click handler. The position property flips the sign of y, so
 * callers give y growing downward. Click raises the event that collects every handler that was
 * assigned.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Debug
{
    [ExcludeFromCodeCoverage]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class Button : MonoBehaviour
    {
        private static Button _buttonPrefab;

        /// <summary>
        /// Position is set before text and handler. Each setter quietly skips a missing component.
        /// </summary>
        public static Button Create(string text, OnButtonClickHandler onButtonClick, Vector2 position)
        {
            if (_buttonPrefab == null)
                _buttonPrefab = Resources.Load<Button>("Prefabs/UI/Debug/Button");

            var button = GameObject.Instantiate<Button>(_buttonPrefab, DebugUI.instance.canvasTransform);
            button.position = position;
            button.text = text;
            button.onButtonClick = onButtonClick;
            return button;
        }
        
        public static Button Create(string text, OnButtonClickHandler onButtonClick)
        {
            return Create(text, onButtonClick, Vector2.zero);
        }

        public OnButtonClickHandler onButtonClick
        {
            // Each assignment adds a handler instead of replacing one.
            set => _onButtonClick += value;
        }

        public string text
        {
            // Uses Unity's bool check on the object, so a destroyed or missing Text gives an empty
            // string.
            get => textView ? textView.text : string.Empty;
            set
            {
                if (textView != null) textView.text = value;
            }
        }

        /// <summary>
        /// Example: setting (100, 50) stores anchoredPosition (100, -50), and reading gives (100,
        /// 50) back. Without a RectTransform the setter does nothing and the getter returns zero.
        /// </summary>
        public Vector2 position
        {
            get
            {
                var rectTransform = transform as RectTransform;
                Vector2 pos = (rectTransform != null) ? rectTransform.anchoredPosition : Vector2.zero;
                pos.y = -pos.y;
                return pos;
            }
            set
            {
                var rectTransform = transform as RectTransform;
                value.y = -value.y;
                
                if (rectTransform != null)
                    rectTransform.anchoredPosition = value;
            }
        }

        public void Click()
        {
            // A click with no handler is ignored.
            if (_onButtonClick != null)
                _onButtonClick();
        }

        private event OnButtonClickHandler _onButtonClick;
        
        /// <summary>
        /// May be null; the text property handles that.
        /// </summary>
        public Text textView;

        private void OnDestroy()
        {
            _onButtonClick = null;
        }
    }
}
