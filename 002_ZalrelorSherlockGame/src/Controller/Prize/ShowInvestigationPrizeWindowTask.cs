/*
 * Shows the investigation reward window for a list of prizes and grants those prizes when the
 * player closes it. The task is resolved with its controllers injected. Setup must then supply the
 * window and a non-empty prize list before the task runs. The task plugs into the ShowWindowTask
 * steps: the prepare step loads missing prize icons through the task factory, DoSetupWindow fills
 * the window with the prizes, and the animation factory supplies the open and close animations.
 * The close-button handler consumes every prize and then hands over to the base close logic.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    public class ShowInvestigationPrizeWindowTask : ShowWindowTask<IUIInvestigationRewardWindow>
    {
        private IReadOnlyList<IPrize> _prizeList;
        private IPrizeController _prizeController;
        private IPrizeTaskFactory _prizeTaskFactory;

        public ShowInvestigationPrizeWindowTask(
            [NotNull] IWindowController windowController, 
            [NotNull] IAudioController audioController,
            [NotNull] IPrizeController prizeController, 
            [NotNull] IPrizeTaskFactory prizeTaskFactory, 
            [NotNull] IUIAnimationFactory animationFactory) 
            : base(windowController, audioController, animationFactory)
        {
            if (prizeController == null) throw new ArgumentNullException(nameof(prizeController));
            if (prizeTaskFactory == null) throw new ArgumentNullException(nameof(prizeTaskFactory));

            _prizeController = prizeController;
            _prizeTaskFactory = prizeTaskFactory;
        }

        protected override string errorDomain => PrizeErrorCode.domain;
        protected override LogSection defaultLogSection => LogSection.Prize;
        
        /// <summary>
        /// A null or empty list throws before anything is stored. The window is passed on to
        /// SetupComplete without a check here.
        /// </summary>
        public void Setup([NotNull] IUIInvestigationRewardWindow window, [NotNull][NotEmpty] IReadOnlyList<IPrize> prizeList)
        {
            if (prizeList == null || prizeList.Count <= 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(prizeList), prizeList);
            }
            _prizeList = prizeList;

            SetupComplete(window);
        }
        
        protected override ITask<object> CreateOpenAnimation()
        {
            return _uiAnimationFactory.CreateOpenInvestigationRewardWindowAnimation(_window);
        }

        protected override ITask<object> CreateCloseAnimation()
        {
            return _uiAnimationFactory.CreateCloseInvestigationRewardWindowAnimation(_window);
        }

        /// <summary>
        /// May return null when every prize icon is already loaded.
        /// </summary>
        protected override ITask<object> CreatePrepareTask()
        {
            return _prizeTaskFactory.CreatePrizeIconsLoader(_prizeList);
        }

        protected override void DoSetupWindow()
        {
            // The window is filled only when CheckIsSetupCompletedOrFail reports that Setup has
            // completed.
            if (CheckIsSetupCompletedOrFail())
            {
                _window.Setup(_prizeList);
            }
        }
        
        protected override void OnCloseButtonClicked(IUIWindow window)
        {
            // Consume prizes
            _prizeController.ConsumePrizes(_prizeList);
            
            base.OnCloseButtonClicked(window);
        }

        protected override void DoManagedDispose()
        {
            _prizeList = null;
            _prizeController = null;
            _prizeTaskFactory = null;
        }
    }
}
