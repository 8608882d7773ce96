/*
 * Obsolete text component that reads and writes its text as an integer or a float counter.
 * int.Parse uses the current culture, while floats use the invariant culture. Text that fails to
 * parse reads as 0.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Obsolete("Use UITMPCounterText")]
    public class UICounterText : UIText, IUICounterText
    {
        #region Public properties

        public int counterValue
        {
            get
            {
                try
                {
                    // Empty or null text reads as 0 without parsing.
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
                // Invariant culture keeps '.' as the decimal separator, matching the getter. For
                // example, 1.5 is stored as "1.5".
                this.text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
