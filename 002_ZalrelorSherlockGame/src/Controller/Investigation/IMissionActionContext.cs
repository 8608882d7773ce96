/*
 * A data context that can start or complete a mission action and open its timer window. Each call
 * takes one non-null action.
 */
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public interface IMissionActionContext : IDataContext
    {
        void StartAction([NotNull] IMissionAction action);

        void CompleteAction([NotNull] IMissionAction action);

        void OpenActionTimerWindow([NotNull] IMissionAction action);
    }
}
