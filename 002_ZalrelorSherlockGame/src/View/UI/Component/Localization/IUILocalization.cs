/*
 * Localized UI component with a settable key, a translate-on-enabled flag and an explicit
 * Translate call.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Component.Localization
{
		public interface IUILocalization : IUIComponentView
		{
				bool translateOnEnabled { get; }

				/// <summary>
				/// Текущий ключ перевода.
				/// </summary>
				string currentKey { get; set; }

				void Translate();
		}
}
