/*
 * Declares the prize controller. Once Setup gives it a window controller and the prize model and
 * task factories, it builds a task that shows the investigation prize window for a non-empty prize
 * list, and it consumes single prizes.
 */
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    public interface IPrizeController : IController
    {
        void Setup(
            [NotNull] IWindowController windowController,
            [NotNull] IPrizeModelFactory modelFactory,
            [NotNull] IPrizeTaskFactory taskFactory);

        [NotNull]
        ITask<object> CreateShowInvestigationPrizeWindow([NotNull, NotEmpty] PrizeData[] prizeList);

        void ConsumePrize([NotNull] IPrize prize);
    }
}
