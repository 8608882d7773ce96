/*
 * Owns the prize reward window and is the entry point for consuming prizes. Setup must be called
 * first with the window controller and both factories, and it signals readiness through
 * SetupComplete. CreateShowInvestigationPrizeWindow turns server prize data into models, builds
 * the investigation reward window once, and hands both to the task factory, which returns a task
 * that shows the window. ConsumePrize builds one consume task per prize and runs it through
 * ExecuteTask. The reward window is kept for reuse across calls and is disposed together with the
 * controller.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    /// <summary>
    /// Контроллер призов.
    /// </summary>
    public class PrizeController : Controller, IPrizeController
    {
        private IPrizeModelFactory _modelFactory;
        private IPrizeTaskFactory _taskFactory;
        private IWindowController _windowController;
        
        /// <summary>
        /// Created on demand and owned by this controller, which disposes it in DoManagedDispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IUIInvestigationRewardWindow _investigationRewardWindow;

        protected override LogSection defaultLogSection => LogSection.Prize;

        public void Setup(IWindowController windowController, IPrizeModelFactory modelFactory, IPrizeTaskFactory taskFactory)
        {
            if (windowController == null) throw new ArgumentNullException(nameof(windowController));
            if (modelFactory == null) throw new ArgumentNullException(nameof(modelFactory));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));
            
            _windowController = windowController;
            _modelFactory = modelFactory;
            _taskFactory = taskFactory;

            // Signalize of completing of setup
            SetupComplete();
        }

        /// <summary>
        /// Returns a task rather than showing the window, so the caller decides when to run it.
        /// </summary>
        public ITask<object> CreateShowInvestigationPrizeWindow(PrizeData[] prizeList)
        {
            var modelPrizeList = this.CreatePrizeList(prizeList);

            // CreatePrizeList yields null both for a null array and for an array whose entries are
            // all null. Either case, like an empty array, throws here.
            if (modelPrizeList == null || prizeList.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(prizeList), prizeList);
            }

            var windowController = _windowController;
            // Created only on the first call; later calls reuse the same window instance with a
            // new prize list.
            if (_investigationRewardWindow == null)
            {
                _investigationRewardWindow = this.CreateWindowFromPrefab<IUIInvestigationRewardWindow>(windowController, windowController.prefabProvider.investigationReward);
            }

            return _taskFactory.CreateShowInvestigationPrizeWindow(_investigationRewardWindow, modelPrizeList);
        }

        public void ConsumePrize(IPrize prize)
        {
            if (prize == null)
            {
                throw new ArgumentNullException(nameof(prize));
            }

            // Each call builds a fresh ConsumePrizeTask from the factory.
            this.ExecuteTask(_taskFactory.CreateConsumePrize(prize), null);
        }
        
        protected override void DoManagedDispose()
        {
            _windowController = null;
            _modelFactory = null;
            _taskFactory = null;

            _investigationRewardWindow?.Dispose();
            _investigationRewardWindow = null;
        }
    }
}
