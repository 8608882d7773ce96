using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Отображение миссии в блокноте.
    /// </summary>
    public interface IMissionNotebookRenderer : IDataRenderer<IMission, IMissionActionContext>
    {
    }
}
