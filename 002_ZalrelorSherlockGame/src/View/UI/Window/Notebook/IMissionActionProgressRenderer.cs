using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Отображение одного действия миссии на индикаторе прогресса.
    /// </summary>
    public interface IMissionActionProgressRenderer : IDataRenderer<IMissionAction>
    {
    }
}
