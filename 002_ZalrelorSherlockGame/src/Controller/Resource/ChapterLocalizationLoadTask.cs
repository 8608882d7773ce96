/*
 * Loads a chapter's localization text as one string. On execution it asks the web request manager
 * for the text at the given path, then completes with the body or fails with a resource
 * LOAD_FAILED error. The path must be non-empty when the task is created. Interrupting does
 * nothing by itself, and a reply that arrives outside the working phase is ignored.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class ChapterLocalizationLoadTask : Task<string>
    {
        #region injected

        [NotNull] private string _path;
        [NotNull] private IWebRequestManager _webRequestManager;

        #endregion

        public ChapterLocalizationLoadTask([NotNull] IWebRequestManager webRequestManager, [NotNull] string path)
        {
            if (webRequestManager == null) throw new ArgumentNullException("webRequestManager");
            if (String.IsNullOrEmpty(path)) throw new ArgumentNullOrEmptyException("path", path);

            _webRequestManager = webRequestManager;
            _path = path;
        }

        protected override void DoExecute()
        {
            _webRequestManager.GetText(_path, OnGetTextCompleted);
        }

        private void OnGetTextCompleted(IResult<string> r)
        {
            if (!isWorkingPhase) return;

            // A reply with no error but a null or empty body also fails, so success always carries
            // some text.
            if (r.error == null && !String.IsNullOrEmpty(r.data))
            {
                Succeed(r.data);
            }
            else
            {
                Fail(new Error(ResourceErrorCode.domain, ResourceErrorCode.LOAD_FAILED,
                               "ChapterLocalizationLoadTask#OnGetTextCompleted failed with: " + r,
                               Lang.resourceErrorLoadFailedMsg.ToString()));
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _path = null;
            _webRequestManager = null;
        }
    }
}
