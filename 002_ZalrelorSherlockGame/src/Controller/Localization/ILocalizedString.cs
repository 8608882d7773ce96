using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>
    /// Поддерживает возможность получения локализованной строки.
    /// </summary>
    public interface ILocalizedString
    {
        /// <summary>
        /// Возвращает локализованную строку.
        /// </summary>
        [NotNull]
        string ToString();
    }
}
