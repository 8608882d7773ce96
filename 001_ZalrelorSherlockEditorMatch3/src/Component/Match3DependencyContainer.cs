/*
 * Wraps a DependencyContainer and records each type bound through it, so that a failed Resolve can
 * log the bound types before the exception goes on to the caller. Each Bind method first asks the
 * inner container whether the type is already bound and skips it if so, so the first binding for a
 * type wins and later ones are ignored. ReplaceSingleton only stores a deferred binding keyed by
 * interface, which BindSingleton then runs instead of binding its own class.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Editor.Match3.Component
{
    /// <summary>
    /// DI контейнер, который вместо ряда интерфейсов и классов использует dummy-классы.
    /// Эти dummy-классы не делают ничего или кидают ошибку, если были вызваны
    /// </summary>
    public class Match3DependencyContainer : IDependencyContrainer
    {
        /// <summary>
        /// The inner container does every real binding and resolution; this class only filters and
        /// records calls to it.
        /// </summary>
        private readonly IDependencyContrainer _container;

        /// <summary>
        /// Types bound through this wrapper, in binding order; read only to build the log message
        /// in Resolve.
        /// </summary>
        private List<Type> _boundTypes = new List<Type>();

        /// <summary>
        /// Interface type to a deferred BindSingleton with a substitute class; a second
        /// ReplaceSingleton for the same interface overwrites the first.
        /// </summary>
        private Dictionary<Type, Action> _replaces = new Dictionary<Type, Action>();

        public Match3DependencyContainer() : base()
        {
            _container = new DependencyContainer();
        }

        public void ReplaceSingleton<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            // Nothing is bound here, so the replacement must be registered before the matching
            // BindSingleton call; once the interface is bound, the stored action is never run.
            _replaces[typeof(TInterface)] = () => _container.BindSingleton<TInterface, TClass>();
        }

        public IDependencyContrainer BindTo<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            if (!ContainsBindingFor<TInterface>())
            {
                _boundTypes.Add(typeof(TInterface));
                _container.BindTo<TInterface, TClass>();
            }

            return this;
        }

        public IDependencyContrainer BindTo<T>(T instance) where T : class
        {
            if (!ContainsBindingFor<T>())
            {
                _boundTypes.Add(typeof(T));
                _container.BindTo<T>(instance);
            }

            return this;
        }

        public IDependencyContrainer BindToSelf<T>() where T : class
        {
            if (!ContainsBindingFor<T>())
            {
                _boundTypes.Add(typeof(T));
                _container.BindToSelf<T>();
            }

            return this;
        }

        public IDependencyContrainer BindSingleton<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            if (!ContainsBindingFor<TInterface>())
            {
                // Example: after ReplaceSingleton<IFoo, DummyFoo>(), a later BindSingleton<IFoo,
                // Foo>() binds DummyFoo and Foo is ignored.
                if (_replaces.TryGetValue(typeof(TInterface), out var replace))
                {
                    replace();
                }
                else
                {
                    _container.BindSingleton<TInterface, TClass>();
                }

                _boundTypes.Add(typeof(TInterface));
            }

            return this;
        }

        public IDependencyContrainer BindSingleton<TClass>() where TClass : class
        {
            if (!ContainsBindingFor<TClass>())
            {
                _boundTypes.Add(typeof(TClass));
                _container.BindSingleton<TClass>();
            }

            return this;
        }

        public bool ContainsBindingFor<T>() where T : class
        {
            return _container.ContainsBindingFor<T>();
        }

        public T Resolve<T>() where T : class
        {
            // The bare throw below rethrows the original exception with its stack trace; the log
            // line is the only thing added.
            try { return _container.Resolve<T>(); }
            catch (Exception)
            {
                ULog.Info("Bindings: " + string.Join(", ", _boundTypes));
                
                throw;
            }
        }
    }
}
