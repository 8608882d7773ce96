/*
 * Wraps Unity's legacy UI Text behind IUIText, mapping position, per-axis scale, enabling and
 * activation onto the component, its GameObject and its Transform, and exposing font size through
 * get and set methods. It is marked obsolete as an error, so any code that refers to it fails to
 * compile, while UITextMeshPro offers the same members.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [System.Obsolete("Use UITextMeshPro", true)]
    public class UIText : UnityEngine.UI.Text, IUIText
    {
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
                // Scale is read, changed on one axis and written back because localScale returns a
                // copy, so Y and Z keep their values.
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

        #region IBehaviour
        string IBehaviour.name { get { return this.name; } set { this.name = value; } }
        #endregion

        /// <summary>
        /// Unlike isEnabled, this hides the whole object together with its children.
        /// </summary>
        public void SetActive(bool value) { this.gameObject.SetActive(value); }

        public int GetFontSize ()
        {
            return this.fontSize;
        }

        public void SetFontSize (int size)
        {
            this.fontSize = size;
        }
    }
}
