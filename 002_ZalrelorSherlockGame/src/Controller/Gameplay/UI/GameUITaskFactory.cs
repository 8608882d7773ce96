/*
 * Builds the gameplay UI tasks. Each method resolves a fresh task type from dependency injection,
 * calls its Setup with the given arguments and returns it ready to execute.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.Sherlock.Game.Model.Goal;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI {
	public class GameUITaskFactory
	: FactoryByDependencyInjection,
	  IGameUITaskFactory {
		public GameUITaskFactory([NotNull] IDependencyInjection dependencyInjection)
		: base(dependencyInjection) {
		}

		/// <summary>
		/// Throws ArgumentNullException for null and ArgumentOutOfRangeException when the booster's
		/// item is not active.
		/// </summary>
		public ITask<object> CreateApplyBooster(IInventoryItem<BoosterType, IBoosterProduct> booster) {
			if (booster == null) {
				throw new System.ArgumentNullException(nameof(booster));
			} else if (!booster.item.IsActive()) {
				throw new System.ArgumentOutOfRangeException(nameof(booster));
			}

			var task = Resolve<ApplyBoosterTask>();

			task.Setup(booster);

			return task;
		}

		/// <summary>
		/// gameParams is not checked here. PurchaseBoosterTask.Setup rejects a booster that has no
		/// product.
		/// </summary>
		public ITask<object> CreatePurchaseBooster(IInventoryItem<BoosterType, IBoosterProduct> booster, IGameParams gameParams) {
			if (booster == null) {
				throw new System.ArgumentNullException(nameof(booster));
			}

			var task = Resolve<PurchaseBoosterTask>();

			task.Setup(booster, gameParams);

			return task;
		}

		public IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow(IUIEndLevelPopupWindow window, IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier, int coins) {
			if (window == null) {
				throw new System.ArgumentNullException(nameof(window));
			}

			var task = Resolve<ShowLevelCompleteWindowTask>();

			task.Setup(window, gameplayLevelCompleteDelegate, starsMultiplier, coins);

			return task;
		}

		/// <summary>
		/// There are no checks here; the task's Setup throws on null or empty goals or a showNum
		/// below one.
		/// </summary>
		public ITask<object> CreateShowAddMovesWindow(IUIAddMovesWindow window, IModelList<IGoal> goals, int showNum) {
			var task = Resolve<ShowAddMovesWindowTask>();

			task.Setup(window, goals, showNum);

			return task;
		}

		/// <summary>
		/// The created tasks go to the caller, so there is nothing to release here.
		/// </summary>
		protected override void DoManagedDispose() {
		}
	}
}
