/*
 * Shows the stars popup window through the generic ShowWindowTask with an object result. Setup
 * forwards the given window to SetupComplete. There is no preparation task, and window setup and
 * managed disposal are empty, so the remaining behaviour comes from the base class. Errors and
 * logs go to the UI domain and section.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    /// <summary>
    /// Задача для показа окна со звездами.
    /// </summary>
    public class ShowStarsPopupWindowTask : ShowWindowTask<IUIStarsPopupWindow, object>
    {
        public ShowStarsPopupWindowTask([NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] IUIAnimationFactory uiAnimationFactory) : base(windowController, audioController, uiAnimationFactory)
        {
        }

        protected override string errorDomain
        {
            get
            {
                return UIErrorCode.domain;
            }
        }
        protected override LogSection defaultLogSection
        {
            get { return LogSection.UI; }
        }
        
        /// <summary>
        /// The window must be supplied here before the task runs; it is only forwarded to
        /// SetupComplete.
        /// </summary>
        public void Setup([NotNull] IUIStarsPopupWindow window)
        {
            this.SetupComplete(window);
        }

        protected override ITask<object> CreatePrepareTask()
        {
            // Returns null instead of a preparation task, so nothing is prepared for this window.
            return null;
        }

        protected override void DoSetupWindow()
        {
        }
     
        protected override void DoManagedDispose()
        {
        }
    }
}
