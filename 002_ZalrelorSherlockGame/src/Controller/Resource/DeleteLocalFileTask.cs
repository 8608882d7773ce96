/*
 * Deletes one local file through the file manager as a resource task. Setup stores the path and
 * marks setup complete, and DoExecute runs all the work synchronously: it returns when setup
 * hasn't completed, fails with FILE_NOT_EXIST when the manager reports no file, deletes it
 * otherwise, and turns any exception from the delete into DELETE_FILE_FAILED before succeeding.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по удалению локального файла.
    /// </summary>
    public class DeleteLocalFileTask : ResourceTask
    {
        private IFileManager _fileManager;

        private string _filePath;

        public DeleteLocalFileTask([NotNull] IFileManager fileManager)
        {
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
        }

        /// <summary>
        /// A null or empty path throws at once, so DoExecute always has a usable path once setup
        /// has completed.
        /// </summary>
        public void Setup([NotNull, NotEmpty] string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(filePath), filePath);
            }

            _filePath = filePath;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            // Returns early when Setup never completed, so _filePath is never read while still
            // null.
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // Checking first gives a missing file its own error code instead of letting the delete
            // report DELETE_FILE_FAILED.
            if (!_fileManager.Exists(_filePath))
            {
                FailWith(ResourceErrorCode.FILE_NOT_EXIST, $"File <{_filePath}> doesn't exist",
                    Lang.resourceErrorFileNotExistMsg);
                return;
            }

            // Every exception the delete throws is caught and reported as a failure with the
            // exception attached, so none of them escapes Execute.
            try
            {
                _fileManager.Delete(_filePath);
            }
            catch (Exception ex)
            {
                FailWithException(ResourceErrorCode.DELETE_FILE_FAILED, $"Delete <{_filePath}> failed",
                    Lang.resourceErrorDeleteFileFailedMsg, ex);
                return;
            }

            Succeed();
        }

        /// <summary>
        /// Deletion finishes inside DoExecute, so there is nothing left to stop by the time an
        /// interrupt could arrive.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _fileManager = null;
            _filePath = null;
        }
    }
}
