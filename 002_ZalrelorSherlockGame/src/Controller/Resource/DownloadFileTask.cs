/*
 * Downloads a file to a target path through the web request manager. Setup takes the source path
 * and target path and rejects null or empty values; DoExecute, once setup has completed, converts
 * the source path to an absolute URI and starts the download with OnDownloaded as callback. The
 * callback ignores results that arrive after the task has stopped working, succeeds on a null
 * error and otherwise fails with LOAD_FAILED, passing the error along.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по скачиванию файла в указанный путь.
    /// </summary>
    public class DownloadFileTask : ResourceTask
    {
        private IWebRequestManager _webRequestManager;

        private string _filePath;

        private string _targetPath;

        public DownloadFileTask([NotNull] IWebRequestManager webRequestManager)
        {
            _webRequestManager = webRequestManager ?? throw new ArgumentNullException(nameof(webRequestManager));
        }

        /// <summary>
        /// Both paths are checked before either is stored, so a bad targetPath leaves the task with
        /// no half-applied setup.
        /// </summary>
        public void Setup([NotNull, NotEmpty] string filePath, [NotNull, NotEmpty] string targetPath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(filePath), filePath);
            }

            if (string.IsNullOrEmpty(targetPath))
            {
                throw new ArgumentNullOrEmptyException(nameof(targetPath), targetPath);
            }

            _filePath = filePath;
            _targetPath = targetPath;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // The source path is converted to an absolute URI, while the target path goes to
                // the manager as given.
                _webRequestManager.DownloadFile(_webRequestManager.PathToAbsoluteUri(_filePath), _targetPath, OnDownloaded);
            }
        }

        /// <summary>
        /// A started download can't be cancelled; its late result is dropped.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _webRequestManager = null;
            _filePath = null;
            _targetPath = null;
        }

        private void OnDownloaded(IResult result)
        {
            // Drops results that arrive after an interrupt or after the task ended, before any
            // field is read, so a disposed task with null fields is never touched.
            if (!isWorkingPhase)
            {
                return;
            }

            // Success is a null error alone; unlike the load tasks, no content check is made on
            // what was written.
            if (result.error == null)
            {
                Succeed();
            }
            else
            {
                FailWith(ResourceErrorCode.LOAD_FAILED, $"Download <{_filePath}> to <{_targetPath}> failed",
                    Lang.resourceErrorLoadFailedMsg, result.error);
            }
        }
    }
}
