/*
 * Hint task factory that passes the dependency-injection service to its base and adds no behaviour
 * or disposable state of its own.
 */
namespace Zalrelor.Sherlock.Game.Controller.Hint
{
    using Zalrelor.Sherlock.Game.Component.DepencyInjection;
    using Zalrelor.Sherlock.Support.Attribute;
    using JetBrains.Annotations;

    public class HintTaskFactory : FactoryByDependencyInjection, IHintTaskFactory
    {
        public HintTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {

        }

        protected override void DoManagedDispose()
        {
        }
    }
}
