/*
 * Adapts a TextMeshPro UGUI text to IUITextMeshPro, forwarding position, per-axis scale, enabling,
 * activation, text and name to the component, its GameObject and its Transform. Layout information
 * is handed out as an ITextInfo wrapper that is built on first request from the component's
 * textInfo and then reused. Dispose drops the wrapper, so the next GetTextInfo call builds a new
 * one.
 */
using Zalrelor.Sherlock.Game.View.UI.Text;
using TMPro;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    public class UITextMeshPro : TextMeshProUGUI, IUITextMeshPro
    {
        private ITextInfo _textInfo;

        public Vector3 position
        {
            get { return this.transform.position; }
            set { this.transform.position = value; }
        }

        public float scaleX
        {
            get { return this.transform.localScale.x; }
            set
            {
                var t = this.transform;
                var scale = t.localScale;
                scale.x = value;
                t.localScale = scale;
            }
        }

        public float scaleY
        {
            get { return this.transform.localScale.y; }
            set
            {
                var t = this.transform;
                var scale = t.localScale;
                scale.y = value;
                t.localScale = scale;
            }
        }

        public bool isEnabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public bool isSelfActive { get { return this.gameObject.activeSelf; } }
        public bool isActiveInHierarchy => this.gameObject.activeInHierarchy;

        #region IUIText
        string IUIText.text { get { return this.text; } set { this.text = value; } }
        #endregion

        #region IBehaviour
        string IBehaviour.name { get { return this.name; } set { this.name = value; } }
        #endregion

        public void SetActive(bool value) { this.gameObject.SetActive(value); }

        public int GetFontSize ()
        {
            // TextMeshPro keeps font size as a float, so the cast truncates: a size of 12.7
            // returns 12.
            return (int)this.fontSize;
        }

        public void SetFontSize (int size)
        {
            this.fontSize = size;
        }

        public void Dispose()
        {
            this._textInfo = null;
        }

        public ITextInfo GetTextInfo()
        {
            // The wrapper is built from whatever textInfo the component holds at that moment and
            // stays cached until Dispose clears it.
            if (this._textInfo == null)
                this._textInfo = new TextMeshProTextInfo(this.textInfo);

            return this._textInfo;
        }
    }
}
