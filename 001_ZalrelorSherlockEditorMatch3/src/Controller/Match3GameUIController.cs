using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// The game's UI controller with no add-moves window, which the editor has no prefab for (its window
    /// controller has no prefab provider): running out of moves closes it at once with no moves bought.
    /// </summary>
    public class Match3GameUIController : GameUIController, IGameUIController
    {
        public new ITask<object> CreateShowAddMovesWindow(IModelList<IGoal> goals, int showNum)
        {
            return new Match3AutoSucceedTask();
        }
    }
}
