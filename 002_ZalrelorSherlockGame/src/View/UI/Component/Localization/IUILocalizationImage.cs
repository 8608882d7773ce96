/*
 * Localized image that takes a sheet name and a directory path, both nullable.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Component.Localization
{
		public interface IUILocalizationImage : IUILocalization
		{
				void SetSheet([CanBeNull] string name, [CanBeNull] string dirPath);
		}
}
