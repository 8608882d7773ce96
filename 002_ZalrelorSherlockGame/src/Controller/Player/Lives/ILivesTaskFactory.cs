using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
    /// <summary>
    /// Creates the lives window task and the tasks that charge for lives products.
    /// </summary>
    public interface ILivesTaskFactory : IFactory
    {
        /// <summary>
        /// Создать задачу на инициализацию окна жизней.
        /// </summary>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<object> CreateShowLivesWindow(
            [NotNull] IUILivesWindow window,
            [NotNull] IPlayerLives playerLives);

        /// <summary>
        /// Создать задачу на покупку продукта.
        /// </summary>
        ITask<object> CreateChargeRestoreLivesTask([NotNull] IRestoreLivesProduct product);

        /// <summary>
        /// Создать задачу на покупку продукта.
        /// </summary>
        ITask<object> CreateChargeUnlimitedLivesTask([NotNull] IUnlimitedLivesProduct product);
    }
}
