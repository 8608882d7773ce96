/*
 * Startup task that deletes every file under the application's temporary data directory, including
 * files in nested subdirectories. It first walks the tree to gather file paths. It then builds a
 * sequence holding one delete-file task per path from the resource controller and runs it as a
 * child task, finishing when the sequence does. Failed deletions are logged and do not stop the
 * remaining ones. Directories themselves are left in place.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
    public class StartupClearTemporaryDirectoryTask : ResourceTask
    {
        private IResourceController _resourceController;
        private IDirectoryManager _directoryManager;
        private IApplicationManager _applicationManager;
        private ICommonTaskFactory _commonTaskFactory;
        private ITaskSequence<object> _sequence;

        public StartupClearTemporaryDirectoryTask(
            [NotNull] IResourceController resourceController,
            [NotNull] IDirectoryManager directoryManager,
            [NotNull] IApplicationManager applicationManager,
            [NotNull] ICommonTaskFactory commonTaskFactory)
        {
            _resourceController = resourceController ?? throw new ArgumentNullException(nameof(resourceController));
            _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
            _applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
        }

        protected override void DoExecute()
        {
            var res = _resourceController;
            var tempDir = _applicationManager.temporaryDataPath;
            var dm = _directoryManager;
            var files = new List<string>();
            // A missing temporary directory leaves the file list empty, so the task runs an empty
            // sequence.
            if (dm.Exists(tempDir))
            {
                var dirs = new List<string>();
                files.AddRange(dm.GetFiles(tempDir));
                dirs.AddRange(dm.GetDirectories(tempDir));

                // A work list replaces recursion: each popped directory adds its files and
                // subdirectories, and the loop ends once no unvisited subdirectory remains.
                while (dirs.Count > 0)
                {
                    var dir = dirs.Pop();
                    // Null or empty entries are skipped instead of being passed to the directory
                    // manager.
                    if (string.IsNullOrEmpty(dir)) continue;

                    files.AddRange(dm.GetFiles(dir));
                    dirs.AddRange(dm.GetDirectories(dir));
                }
            }

            var sq = _commonTaskFactory.CreateSequence<object>();

            for (int i = 0, n = files.Count; i < n; i++)
            {
                var file = files[i];

                sq.Add(res.CreateDeleteFile(file));
            }

            // continueOnError keeps the sequence going after a failed deletion, so the remaining
            // files are still attempted.
            sq.continueOnError = true;
            sq.AddChildCompleteHandler(OnChildComplete);

            _sequence = sq;

            ExecuteChildTaskAndComplete(sq);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _directoryManager = null;
            _resourceController = null;
            _applicationManager = null;
            _commonTaskFactory = null;

            // The child handler is detached on dispose so the sequence no longer calls back into
            // this task.
            if (_sequence != null)
            {
                _sequence.RemoveChildCompleteHandler(OnChildComplete);
                _sequence = null;
            }
        }

        private void OnChildComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase)
                return;

            if (taskResult.error != null)
            {
                ULog.Error($"File failed to delete. Error: {taskResult.error}");
            }
        }
    }
}
