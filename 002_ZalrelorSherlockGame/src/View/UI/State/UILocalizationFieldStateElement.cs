/*
 * State element that swaps the localization key of a UILocalizationText. The base class picks the
 * string for the active state flag and passes it to SetFieldValue.
 */
using Zalrelor.Sherlock.Game.View.UI.Component.Localization;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
	/// <summary>
	/// Элемент состояния, который заменяет ключ локализации в UILocalizationText.
	/// </summary>
	[RequireComponent(typeof(UILocalizationText))] // Только для этого компонента
    public class UILocalizationFieldStateElement : ComponentFieldStateElement<string>
    {
		#region Private fields

        [SerializeField] private UILocalizationText _uiLocalizationText;

		#endregion

		#region Private methods

		/// <inheritdoc cref="ComponentFieldStateElement{TFieldType}.SetFieldValue"/>>>
		protected override void SetFieldValue(string value)
		{
            // Without the text component the update is skipped.
            if (_uiLocalizationText != null)
            {
                _uiLocalizationText.currentKey = value;
            }
		}

        /// <summary>
        /// Disposes the referenced text component itself, not only the reference. The base class
        /// then clears the per-state key array.
        /// </summary>
        protected override void DoManagedDispose()
        {
            if (_uiLocalizationText != null)
            {
                _uiLocalizationText.Dispose();
                _uiLocalizationText = null;
            }

            base.DoManagedDispose();
        }

        #endregion
	}
}
