using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    /// <summary>
    /// Error codes for embedded scripts, reported under their own domain so they do not clash with
    /// the same numbers in other domains.
    /// </summary>
    public static class EmbeddedErrorCode
    {
        [NotEmpty] [NotNull]
        public static readonly string domain = "Zalrelor.Sherlock.EmbeddedScript";

        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Неправильный сценарий.
        /// </summary>
        public const int INVALID_SCRIPT = 1;

        /// <summary>
        /// Не удалось произвести вызов функции.
        /// </summary>
        public const int CALL_FUNCTION_ERROR  = 2;
    }
}
