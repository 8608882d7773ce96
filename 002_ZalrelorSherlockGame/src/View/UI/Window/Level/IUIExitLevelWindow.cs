/*
 * Exit-level window contract whose result type is ExitLevelWindowCloseData. A goal renderer
 * factory is assigned, then Setup takes the goals and a result text.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Интерфейс окна выхода из уровня.
    /// </summary>
    public interface IUIExitLevelWindow : IUIWindow<ExitLevelWindowCloseData>
    {
        IDataRendererFactory<IGoal> goalRendererFactory { set; }

        /// <summary>
        /// Both arguments are marked NotNull and NotEmpty, so an empty goal list or empty text
        /// breaks the contract.
        /// </summary>
        void Setup([NotNull, NotEmpty] IModelList<IGoal> goals, [NotNull, NotEmpty] string resultText);
    }
}
