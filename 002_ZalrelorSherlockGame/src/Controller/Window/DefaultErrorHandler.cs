using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    /// <summary>
    /// Shows an error alert for each failed task error, except user cancels, which are only logged.
    /// </summary>
    public class DefaultErrorHandler : Disposable, IErrorHandler
    {
        private TaskHolder<DidComplete> _holder;
        private IWindowController _windowController;
        
        public DefaultErrorHandler([NotNull] IWindowController windowController, [NotNull] ICommonTaskFactory commonTaskFactory)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException(nameof(windowController));
            }

            if (commonTaskFactory == null)
            {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }
            
            _windowController = windowController;
            
            _holder = commonTaskFactory.CreateHolder<DidComplete>();
        }

        public void HandleError(IError error, DidComplete onComplete = null, bool isLogErrorIfNotCanceled = true)
        {
            // A null error does nothing, and onComplete is never invoked.
            if (error != null)
            {
                // Task domain code 2 is the user-cancel error built by FailByUserCancel.
                // onComplete gets a success result and no alert is shown.
                if (error.domain == TaskErrorCode.domain && error.code == TaskErrorCode.USER_CANCELED)
                {
                    ULog.Warn("Default error handler received an canceled error: " + error + ". Skipped.");
                    onComplete?.Invoke(new Zalrelor.UnityCoreLib.Core.Result.Result(null));
                    return;
                }

                if (isLogErrorIfNotCanceled)
                {
                    ULog.Error("Default error handler received an error: " + error);
                }

                // Only InvalidOperationException is caught; in that case onComplete gets a
                // SHOW_ERROR_FAILED error instead of the alert result.
                try
                {
                    var task = _windowController.CreateShowErrorAlert(error, true);
                    // The holder keeps onComplete as data for the task, and OnAlertErrorClosed
                    // looks it up when the alert closes.
                    _holder.Execute(task, onComplete, this.OnAlertErrorClosed);
                }
                catch (InvalidOperationException e)
                {
                    ULog.Error("Error alert creation failed: " + e.Message);

                    onComplete?.Invoke(new Zalrelor.UnityCoreLib.Core.Result.Result(new Zalrelor.UnityCoreLib.Core.Error.Error(ErrorHandlerErrorCode.domain,
                        ErrorHandlerErrorCode.SHOW_ERROR_FAILED,
                        "CreateShowErrorAlert failed", Lang.errorHandlerErrorShowErrorFailedMsg.ToString(), null, e)));
                }
            }
        }

        protected override void DoManagedDispose()
        {
            if (_holder != null)
            {
                // Interrupt runs before Dispose so that an alert still showing is stopped first.
                _holder.Interrupt();
                _holder.Dispose();
                _holder = null;
            }

            _windowController = null;
        }

        private void OnAlertErrorClosed(ITaskResult<ITask<IResult<AlertOption>>, IResult<AlertOption>> result)
        {
            // When the holder has no data for the task, such as when no onComplete was given,
            // nothing is invoked.
            _holder.GetTaskData(result.task)?.Invoke(result);
        }
    }
}
