/*
 * Notebook mission tab: given a mission renderer factory, Setup binds a single investigation.
 */
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Интерфейс закладки с заданиями.
    /// </summary>
    public interface IUINotebookWindowMissionTab : IUIComponent
    {
        IDataRendererFactory<IMission> missionRendererFactory { set; }

        void Setup([NotNull] IInvestigation investigation);
    }
}
