/*
 * TextMeshPro text component that exposes its text as integer and float counters, the replacement
 * named by the obsolete UICounterText. Null or empty text reads as 0, and so does text that fails
 * to parse. Floats are written and read with the invariant culture.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    public class UICounterTextTMP : UITextMeshPro, IUICounterText
    {
        #region Public properties
        
        /// <summary>
        /// Explicit IUIText.text forwards to the component's own text property.
        /// </summary>
        string IUIText.text
        {
            get => text;
            set => text = value;
        }

        public int counterValue
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(this.text) ? 0 : int.Parse(this.text);
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set
            {
                this.text = value.ToString();
            }
        }

        public float floatCounterValue
        {
            get
            {
                // Null is returned as 0 before parsing. Empty text still reaches float.Parse and
                // lands in the FormatException branch, also giving 0.
                if (this.text == null)
                    return 0;

                try
                {
                    return float.Parse(this.text, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set
            {
                this.text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
