/*
 * Wraps one Adic injection container behind the game's own container interface. The constructor
 * creates the container, each bind method forwards to it and returns this instance so that calls
 * can be chained, and resolve and lookup calls read from it. Disposal disposes the container and
 * clears the field, so all binding and resolving must happen before disposal.
 */
using Adic;
using Adic.Container;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine.Assertions;

namespace Zalrelor.Sherlock.Game.Component.DepencyInjection
{
    public class DependencyContainer : Disposable, IDependencyContrainer
    {
        private IInjectionContainer _container;

        public DependencyContainer()
        {
            _container = new InjectionContainer();
        }

        public IDependencyContrainer BindTo<TInterface, TClass>()
            where TInterface : class
            where TClass : class, TInterface
        {
            // The implementation is bound by its runtime type, so each resolve is left to Adic's
            // default binding behaviour, unlike the singleton binds below.
            _container.Bind<TInterface>().To(typeof(TClass));
            return this;
        }

        public IDependencyContrainer BindTo<T>(T instance)
            where T : class
        {
            _container.Bind<T>().To(instance);
            return this;
        }

        public IDependencyContrainer BindToSelf<T>()
            where T : class
        {
            _container.Bind<T>().ToSelf();
            return this;
        }

        public IDependencyContrainer BindSingleton<TInterface, TClass>()
            where TInterface : class
            where TClass : class, TInterface
        {
            _container.BindSingleton<TInterface, TClass>();
            return this;
        }

        public IDependencyContrainer BindSingleton<TClass>()
            where TClass : class
        {
            _container.BindSingleton<TClass>();
            return this;
        }

        public bool ContainsBindingFor<T>()
            where T : class
        {
            return _container.ContainsBindingFor<T>();
        }

        public T Resolve<T>()
            where T : class
        {
            return _container.Resolve<T>();
        }

        protected override void DoManagedDispose()
        {
            // The null-conditional call lets a second dispose pass without touching the already
            // released container.
            _container?.Dispose();
            _container = null;
        }
    }
}
