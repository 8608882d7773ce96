using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>
    /// Менеджер Json.
    /// </summary>
    public interface IJsonManager
    {
        /// <summary>
        /// Сериализует объект в Json.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <param name="prettyPrint">Человекопонятное форматирование.</param>
        /// <returns>Строка Json.</returns>
        [NotNull]
        string ToJson(object obj, bool prettyPrint = false);

        /// <summary>
        /// Десериализация из строки в существующий объект.
        /// </summary>
        /// <param name="json">Строка JSON.</param>
        /// <param name="objectToOverwrite">Существующий объект.</param>
        void FromJsonOverwrite([NotNull] [NotEmpty] string json, [NotNull] object objectToOverwrite);
    }
}
