/*
 * Resolves tutorial tasks from the dependency injection container and configures each one before
 * returning it. Window tasks get their window and step model, and tutorial tasks get their
 * TutorialData.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public class TutorialTaskFactory : FactoryByDependencyInjection, ITutorialTaskFactory
    {
        public TutorialTaskFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        public IShowTutorialWindowTask CreateShowWindow(IUITutorialWindow window, ITutorialStep stepData)
        {
            // Resolve supplies constructor dependencies; Setup must still run before the task is
            // used, which is why the factory calls it here.
            var instance = Resolve<ShowTutorialWindowTask>();
            instance.Setup(window, stepData);
            return instance;
        }

        public ITutorialTask CreateTutorialTask(TutorialData data)
        {
            var instance = Resolve<DefaultTutorialTask>();
            instance.Setup(data);
            return instance;
        }

        protected override void DoManagedDispose()
        {
            // Ничего не делаем. Вся очистка произойдёт в DI
        }
    }
}
