using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Миссии на вкладке блокнота.
    /// </summary>
    public interface IMissionTabDataGroup : IDataGroup<IMission, IMissionActionContext>
    {
    }
}
