using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// The game's UI controller with no add-moves and level-complete windows, which the editor has no prefabs
    /// for (its window controller has no prefab provider): running out of moves closes it at once with no moves
    /// bought, and a completed level runs its bonuses and finishes with no window.
    /// </summary>
    public class Match3GameUIController : GameUIController, IGameUIController
    {
        private IUpdateManager _updateManager;

        public Match3GameUIController([NotNull] IUpdateManager updateManager)
        {
            _updateManager = updateManager;
        }

        public new IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow(
            IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier, int coins)
        {
            return new Match3ShowLevelCompleteTask(_updateManager, gameplayLevelCompleteDelegate);
        }

        public new ITask<object> CreateShowAddMovesWindow(IModelList<IGoal> goals, int showNum)
        {
            return new Match3AutoSucceedTask();
        }
    }
}
