using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// The game's UI controller without the level-end windows, which the editor has no prefabs for
    /// (its window controller has no prefab provider): the level-complete window lets the bonuses run
    /// and the level finish at once, and the add-moves window closes with no moves bought.
    /// </summary>
    public class Match3GameUIController : GameUIController, IGameUIController
    {
        private readonly ICoroutineRunner _coroutineRunner;

        public Match3GameUIController([NotNull] ICoroutineRunner coroutineRunner)
        {
            _coroutineRunner = coroutineRunner ?? throw new ArgumentNullException(nameof(coroutineRunner));
        }

        public new IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow(
            IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier, int coins)
        {
            return new Match3LevelCompleteTask(gameplayLevelCompleteDelegate, _coroutineRunner);
        }

        public new ITask<object> CreateShowAddMovesWindow(IModelList<IGoal> goals, int showNum)
        {
            return new Match3AutoSucceedTask();
        }
    }
}
