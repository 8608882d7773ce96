using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке текста.
    /// </summary>
    public class LoadTextTask : LoadByWebRequestTask<string>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="webRequestManager"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourcePath"/> is <c>null</c> or empty.
        /// </exception>
        /// <param name="webRequestManager">Менеджер веб-запросов.</param>
        /// <param name="resourcePath">Путь к файлу.</param>
        public LoadTextTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string resourcePath) : base(webRequestManager, resourcePath)
        {
        }

        /// <summary>
        /// Выполняет загрузку указанного url.
        /// </summary>
        /// <param name="webRequestManager">Менеджер веб-запросов.</param>
        /// <param name="url">Url.</param>
        /// <param name="requestDidComplete">
        /// Метод, который вызвается по завершении запроса.
        /// </param>
        protected override void DoRequest(
            IWebRequestManager webRequestManager,
            string url,
            DidComplete<string> requestDidComplete)
        {
            // Text is fetched through the manager and handed to the base task's callback
            // unchanged; IsContentEmpty then treats both null and "" as empty content.
            webRequestManager.GetText(url, requestDidComplete);
        }

        /// <summary>
        /// Возвращает признак пустого результата в <paramref name="data"/>.
        /// </summary>
        /// <param name="data">Текст.</param>
        protected override bool IsContentEmpty(string data)
            => string.IsNullOrEmpty(data);

        /// <summary>
        /// Освобождает управляемые ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Nothing.
        }
    }
}
