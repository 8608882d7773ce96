using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Действия миссии на индикаторе прогресса.
    /// </summary>
    public interface IMissionActionProgressDataGroup : IDataGroup<IMissionAction>
    {
    }
}
