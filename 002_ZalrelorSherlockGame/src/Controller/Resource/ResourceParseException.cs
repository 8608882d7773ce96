using System;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Exception с информацией при ошибке парсинга при обработке ресурса.
    /// </summary>
    public class ResourceParseException : Exception
    {
        /// <summary>
        /// Создает новый экземпляр класса Zalrelor.Sherlock.Game.Controller.Resource.ResourceParseException с указанным сообщением.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public ResourceParseException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// Создает новый экземпляр класса Zalrelor.Sherlock.Game.Controller.Resource.ResourceParseException с указанным сообщением и ссылкой на внутреннюю ошибку.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        /// <param name="innerException">Ссылка на внутреннюю ошибку.</param>
        public ResourceParseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
