/*
 * Common base for the SQLite service task factories. It only forwards the dependency injection
 * container to FactoryByDependencyInjection, whose Resolve the concrete factories use.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl
{
    public abstract class SQLiteServiceTaskFactory : FactoryByDependencyInjection
    {
        /// <param name="dependencyInjection">Стороннний DI библиотека</param>
        protected SQLiteServiceTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection) {
            
        }
    }
}
