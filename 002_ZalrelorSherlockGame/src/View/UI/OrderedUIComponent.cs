using System;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public class OrderedUIComponent : UIComponent, IOrderedUIComponent
    {
        /// <summary>
        /// Index of component in UI.
        /// Use it only for dynamic ordering!
        /// For static order use SetSiblingIndex in editor mode.
        /// </summary>
        public int orderIndex 
        { 
            get => transform.GetSiblingIndex();
            set
            {
                // Negative indices are rejected; values past the end are handed to Unity as they
                // are.
                if (value < 0) throw new System.ArgumentOutOfRangeException(nameof(value), value, $"Value must be assigned a value greater than or equal to 0.");
                transform.SetSiblingIndex(value);
            }
        }

        public override string ToString()
        {
            return "OrderedUIComponent{}";
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
