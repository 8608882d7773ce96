/*
 * Creates the level goals window task by resolving it from the dependency container and
 * configuring it with the window and the goal list. It keeps no state of its own, so disposal has
 * nothing to release.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class GameViewTaskFactory : 
    FactoryByDependencyInjection,
    IGameViewTaskFactory {
    public GameViewTaskFactory(
        [NotNull] IDependencyInjection dependencyInjection) :
      base(dependencyInjection) {
    }

    public IShowLevelGoalsWindowTask CreateShowLevelGoalsWindow(
        IUILevelGoalsWindow window,
        IModelList<IGoal> goals) {
      if (window == null) {
        throw new ArgumentNullException(nameof(window));
      }
      // Only null is rejected. Unlike the exit-level window factory, an empty goal list is
      // accepted here.
      if (goals == null) {
        throw new ArgumentNullException(nameof(goals));
      }

      var task = Resolve<ShowLevelGoalsWindowTask>();
      task.Setup(window, goals);

      return task;
    }

    protected override void DoManagedDispose() {
    }
  }
}
