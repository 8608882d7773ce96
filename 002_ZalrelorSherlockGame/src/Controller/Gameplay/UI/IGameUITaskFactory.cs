/*
 * Builds the tasks behind gameplay UI actions: applying or purchasing a booster inventory item,
 * and showing the level-complete and add-moves windows. Every creator is marked to return a
 * non-null task, and the factory itself is disposable.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
    public interface IGameUITaskFactory : IFactory, IDisposable
    {
        [NotNull]
        ITask<object> CreateApplyBooster([NotNull] IInventoryItem<BoosterType, IBoosterProduct> booster);

        [NotNull]
        ITask<object> CreatePurchaseBooster([NotNull] IInventoryItem<BoosterType, IBoosterProduct> booster, [NotNull] IGameParams gameParams);

        /// <summary>
        /// Returns a richer task type, so after creating it the caller can still feed bonus, prize,
        /// coin and finish-screen input into it.
        /// </summary>
        [NotNull]
        IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow([NotNull] IUIEndLevelPopupWindow window, [NotNull] IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier, int coins);

        /// <summary>
        /// goals is marked non-empty.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowAddMovesWindow([NotNull] IUIAddMovesWindow window, [NotNull, NotEmpty] IModelList<IGoal> goals, int showNum);
    }
}
