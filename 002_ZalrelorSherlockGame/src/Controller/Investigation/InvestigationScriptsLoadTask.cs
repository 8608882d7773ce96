/*
 * Loads the main script asset for one season and chapter through the resource controller. It then
 * wraps the loaded text in a runner from the embedded script controller and returns that runner as
 * the task result. Season must not be zero, while chapter 0 is accepted. A load error is passed on
 * unchanged through CompleteByChild.
 */
using System;

using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Подгрузчик ZL-скриптов, содержится ссылка на runner ZL-скриптов, ссылка выдается после загрузки скриптов.
    /// </summary>
    public class InvestigationScriptsLoadTask : InvestigationTask<IEmbeddedScriptRunner>
    {
        private IEmbeddedScriptController _embeddedScript;
        private IResourceController _resourceController;

        private ushort _season;
        private ushort _chapterNum;

        public InvestigationScriptsLoadTask([NotNull]IEmbeddedScriptController embeddedScript
            , [NotNull]IResourceController resourceController
            , ushort season
            , ushort chapterNum)
        {
            if (embeddedScript == null) throw new ArgumentNullException(nameof(embeddedScript));
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (season == 0) throw new ArgumentOutOfRangeException(nameof(season), season, "season must not be equal zero.");

            this._embeddedScript = embeddedScript;
            this._resourceController = resourceController;
            this._season = season;
            this._chapterNum = chapterNum;
        }

        protected override void DoExecute()
        {
            // The asset is chosen only by season and chapter number, so every load for the same
            // pair points at the same script.
            var asset = Asset.MainScript(this._season, this._chapterNum);
            var task = this._resourceController.CreateLoadResource<string>(asset);
            this.ExecuteChildTask(task, this.OnScriptsLoaderCompleted);
        }

        private void OnScriptsLoaderCompleted(ITaskResult<ITask<IResource<string>>, IResource<string>> r)
        {
            if (r.error == null)
            {
                // A resource whose text is null becomes an empty string, so CreateRunner always
                // gets non-null code.
                var code = r.data.data ?? string.Empty;
                var runner = this._embeddedScript.CreateRunner(code);

                this.Succeed(runner);
            }
            else
                this.CompleteByChild(r);
        }

        protected override void DoInterrupt()
        {
            // Do nothing
        }

        /// <summary>
        /// The references and numbers are cleared so that a disposed task keeps nothing alive and
        /// holds no season or chapter number.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._embeddedScript = null;
            this._resourceController = null;

            this._season = 0;
            this._chapterNum = 0;
        }
    }
}
