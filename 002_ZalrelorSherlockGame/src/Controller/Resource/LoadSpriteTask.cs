using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке url.
    /// </summary>
    public class LoadSpriteTask : LoadByWebRequestTask<ISprite>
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
        /// <param name="resourcePath">Путь к картинке.</param>
        public LoadSpriteTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string resourcePath)
            : base(webRequestManager, resourcePath)
        {
        }

        /// <summary>
        /// Возвращает признак пустого результата в <paramref name="data"/>.
        /// </summary>
        /// <param name="data">Данные о картинке.</param>
        protected override bool IsContentEmpty(ISprite data)
            => data == null;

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
            DidComplete<ISprite> requestDidComplete)
        {
            // The completion callback is passed straight through, so the base task's empty check
            // sees whatever the manager reports; a null sprite counts as empty.
            webRequestManager.GetSprite(url, requestDidComplete);
        }

        /// <summary>
        /// Освобождает управляемые ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
