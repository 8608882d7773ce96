/*
 * Declares a factory of prize tasks: showing the investigation reward window for a non-empty prize
 * list, consuming one prize, and loading prize icons.
 */
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    public interface IPrizeTaskFactory : IFactory
    {
        [NotNull]
        ITask<object> CreateShowInvestigationPrizeWindow(
            [NotNull] IUIInvestigationRewardWindow investigationRewardWindow,
            [NotNull, NotEmpty] IReadOnlyList<IPrize> prizeList);

        [NotNull]
        ITask<object> CreateConsumePrize([NotNull] IPrize prize);

        /// <summary>
        /// Both the prize list passed in and the returned icon-loading task may be null.
        /// </summary>
        [CanBeNull]
        ITask<object> CreatePrizeIconsLoader([CanBeNull] IReadOnlyList<IPrize> prizeList);
    }
}
