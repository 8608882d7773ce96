/*
 * Level goals window contract: assign the goal renderer factory, then pass goals to SetGoals. The
 * animation components are read-only.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals
{
    /// <summary>
    /// Интерфейс окна с целями уровня.
    /// </summary>
    public interface IUILevelGoalsWindow : IUIWindow<object>
    {
        IDataRendererFactory<IGoal> goalRendererFactory { set; }

        ILevelGoalsWindowAnimationComponents animationComponents { get; }

        /// <summary>
        /// Here goals come through SetGoals instead of a Setup method.
        /// </summary>
        void SetGoals(IModelList<IGoal> goals);
    }
}
