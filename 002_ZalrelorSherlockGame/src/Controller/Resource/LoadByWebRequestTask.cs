using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача загрузки ресурса через менеджер веб-запросов: путь переводится в абсолютный URI,
    /// запрос делает наследник, пустой результат считается ошибкой.
    /// </summary>
    /// <typeparam name="TData">Тип загружаемых данных.</typeparam>
    public abstract class LoadByWebRequestTask<TData> : ResourceTask<TData>
    {
        /// <summary>
        /// Менеджер веб-запросов.
        /// </summary>
        private IWebRequestManager _webRequestManager;

        /// <summary>
        /// Путь к ресурсу.
        /// </summary>
        private string _resourcePath;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="webRequestManager"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourcePath"/> is <c>null</c> or empty.
        /// </exception>
        protected LoadByWebRequestTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string resourcePath)
        {
            if (webRequestManager == null)
            {
                throw new ArgumentNullException(nameof(webRequestManager));
            }

            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentNullException(nameof(resourcePath));
            }

            _webRequestManager = webRequestManager;
            _resourcePath = resourcePath;
        }

        /// <summary>
        /// Выполняет загрузку указанного url.
        /// </summary>
        protected abstract void DoRequest(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] string url,
            [NotNull] DidComplete<TData> requestDidComplete);

        /// <summary>
        /// Возвращает признак пустого результата в <paramref name="data"/>.
        /// </summary>
        protected abstract bool IsContentEmpty(TData data);

        protected override void DoExecute()
        {
            string url;
            try
            {
                url = _webRequestManager.PathToAbsoluteUri(_resourcePath);
            }
            catch (UriFormatException ex)
            {
                FailWithException(ResourceErrorCode.GET_PATH_FAILED, $"Path <{_resourcePath}> is not a URI",
                    Lang.resourceErrorGetPathFailedMsg, ex);
                return;
            }

            DoRequest(_webRequestManager, url, OnRequestComplete);
        }

        /// <summary>
        /// A started request can't be cancelled; its late result is dropped.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void WillDispose()
        {
            _webRequestManager = null;
            _resourcePath = null;

            base.WillDispose();
        }

        private void OnRequestComplete(IResult<TData> result)
        {
            if (!isWorkingPhase)
            {
                return;
            }

            if (result.error != null)
            {
                FailWith(ResourceErrorCode.LOAD_FAILED, $"Load <{_resourcePath}> failed",
                    Lang.resourceErrorLoadFailedMsg, result.error);
            }
            else if (IsContentEmpty(result.data))
            {
                FailWith(ResourceErrorCode.EMPTY_CONTENT, $"Content of <{_resourcePath}> is empty",
                    Lang.resourceErrorEmptyContentMsg);
            }
            else
            {
                Succeed(result.data);
            }
        }
    }
}
