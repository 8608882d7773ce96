/*
 * Builds the lives tasks. The show-window task is resolved from dependency injection and then set
 * up, while both purchase checkout tasks are constructed directly with dependencies resolved at
 * the moment of creation.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  public class LivesTaskFactory : FactoryByDependencyInjection, ILivesTaskFactory
  {
    public LivesTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
    {
    }

    public ITask<object> CreateShowLivesWindow(IUILivesWindow window, IPlayerLives playerLives)
    {
      var task = Resolve<ShowLivesWindowTask>();
      // Setup must run after Resolve and before the task is returned, binding the task to the
      // given window and lives model.
      task.Setup(window, playerLives);
      return task;
    }

    public ITask<object> CreateChargeRestoreLivesTask(IRestoreLivesProduct product)
    {
      // The options object is read when the task is created, and the task fills lives up to that
      // object's livesMax.
      return new ChargeRestoreLivesTask(Resolve<ILivesController>(), product, Resolve<Options.IOptionsController>().options);
    }

    public ITask<object> CreateChargeUnlimitedLivesTask(IUnlimitedLivesProduct product)
    {
      return new ConsumeUnlimitedLivesTask(Resolve<ILivesController>(), Resolve<ITimeManager>(), product);
    }

    protected override void DoManagedDispose() { }
  }
}
