/*
 * Loads an asset bundle from StreamingAssets by file name through UnityWebRequestAssetBundle.
 * Setup stores the name and whether the bundle itself is wanted; DoExecute builds the absolute URI
 * and sends the request with OnLoaded subscribed. OnLoaded reads the error or the content before
 * ReleaseRequest disposes the request, then fails or succeeds. ReleaseRequest is shared by
 * completion, interrupt and dispose, and unsubscribing there means no late callback reaches a
 * stopped task.
 */
using System;
using System.IO;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Networking;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке сборки ассетов по имени файла из StreamingAssets. Сборка кэшируется
    /// движком под версией AssetBundlesVersion.NUM, так что новая версия загружается заново.
    /// </summary>
    public class LoadBundleByNameTask : ResourceTask<AssetBundle>
    {
        private IApplicationManager _applicationManager;

        private IWebRequestManager _webRequestManager;

        private string _fileName;

        /// <summary>
        /// Без содержимого сборка только загружается в кэш, а задача завершается с null.
        /// </summary>
        private bool _isGetContent;

        private UnityWebRequestAsyncOperation _operation;

        public LoadBundleByNameTask([NotNull] IApplicationManager applicationManager,
            [NotNull] IWebRequestManager webRequestManager)
        {
            _applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager));
            _webRequestManager = webRequestManager ?? throw new ArgumentNullException(nameof(webRequestManager));
        }

        /// <summary>
        /// A null or empty name throws at once; isGetContent is kept as given.
        /// </summary>
        public void Setup([NotNull, NotEmpty] string fileName, bool isGetContent)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullOrEmptyException(nameof(fileName), fileName);
            }

            _fileName = fileName;
            _isGetContent = isGetContent;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // The file name is joined to the StreamingAssets path and then converted to an
            // absolute URI for the request.
            var uri = _webRequestManager.PathToAbsoluteUri(Path.Combine(_applicationManager.streamingAssetsPath, _fileName));
            // The version number keys Unity's bundle cache, and a crc of 0 turns off the CRC
            // check.
            _operation = UnityWebRequestAssetBundle.GetAssetBundle(uri, AssetBundlesVersion.NUM, 0).SendWebRequest();
            _operation.completed += OnLoaded;
        }

        protected override void DoInterrupt()
        {
            // Releasing unsubscribes OnLoaded and disposes the request, so an interrupted load
            // never completes the task.
            ReleaseRequest();
        }

        protected override void DoManagedDispose()
        {
            ReleaseRequest();

            _applicationManager = null;
            _webRequestManager = null;
            _fileName = null;
        }

        private void OnLoaded(AsyncOperation operation)
        {
            // Reads the request from the stored operation, which is set for as long as the handler
            // stays subscribed.
            var request = _operation.webRequest;

            if (request.isHttpError || request.isNetworkError)
            {
                // The message, with request.error, is built before ReleaseRequest disposes the
                // request it reads from.
                var description = $"Load bundle <{_fileName}> failed. Error: {request.error}";
                ReleaseRequest();
                FailWith(ResourceErrorCode.LOAD_FAILED, description, Lang.resourceErrorLoadFailedMsg);
                return;
            }

            // GetContent must run before ReleaseRequest, because disposing the request frees its
            // download handler; when no content is wanted, the task succeeds with null.
            var bundle = _isGetContent ? DownloadHandlerAssetBundle.GetContent(request) : null;
            ReleaseRequest();
            Succeed(bundle);
        }

        /// <summary>
        /// Clears the operation field after the first release, so interrupt followed by dispose
        /// releases only once.
        /// </summary>
        private void ReleaseRequest()
        {
            if (_operation == null)
            {
                return;
            }

            _operation.completed -= OnLoaded;
            _operation.webRequest.Dispose();
            _operation = null;
        }
    }
}
