/*
 * Notebook window contract: callers set a mission renderer factory and a mission action context,
 * then Setup binds a chapter and an investigation.
 */
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Интерфейс окна системы.
    /// </summary>
    public interface IUINotebookWindow : IUIWindow<object>
    {
        /// <summary>
        /// Set-only; implementations receive the factory but do not expose it here.
        /// </summary>
        IDataRendererFactory<IMission> missionRendererFactory { set; }

        /// <summary>
        /// Контекст для заданий.
        /// </summary>
        IMissionActionContext context { set; }

        void Setup([NotNull] IChapter chapter, [NotNull] IInvestigation investigation);
    }
}
