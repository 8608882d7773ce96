// Stand-in for the container of the Adic dependency-injection library: a small working
// replacement written from the calls that the game makes on it. Classes are created through
// their public constructor with the fewest parameters, each parameter resolved from the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Adic.Binding;
using Adic.Container;

namespace Adic.Container
{
    /// <summary>
    /// Holds bindings and resolves types through them.
    /// </summary>
    public interface IInjectionContainer : IBindingCreator, IDisposable
    {
        bool ContainsBindingFor<T>();

        T Resolve<T>();
    }
}

namespace Adic
{
    /// <summary>
    /// A type bound again replaces its earlier binding. Resolving a class that has no binding makes a
    /// new one; an interface or abstract class with no binding throws
    /// <see cref="InvalidOperationException"/>. After Dispose every call fails.
    /// </summary>
    public class InjectionContainer : IInjectionContainer
    {
        private Dictionary<Type, BindingInfo> _bindings = new Dictionary<Type, BindingInfo>();

        /// <summary>Singletons by their concrete type, so several bindings share one instance.</summary>
        private Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

        public IBindingFactory Bind<T>()
        {
            return new BindingFactory(typeof(T), this, (type, info) => _bindings[type] = info);
        }

        public bool ContainsBindingFor<T>()
        {
            return _bindings.ContainsKey(typeof(T));
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        private object Resolve(Type type)
        {
            if (!_bindings.TryGetValue(type, out var binding))
            {
                // A class that is not bound is made as if bound to itself.
                if (type.IsClass && !type.IsAbstract && type != typeof(string)) return Create(type);
                throw new InvalidOperationException($"No binding for {type}");
            }

            switch (binding.instanceType)
            {
                case BindingInstance.Instance:
                    return binding.value;
                case BindingInstance.Singleton:
                    if (!_singletons.TryGetValue(binding.type, out var singleton))
                    {
                        singleton = Create(binding.type);
                        _singletons[binding.type] = singleton;
                    }
                    return singleton;
                default:
                    return Create(binding.type);
            }
        }

        /// <summary>
        /// Drops the bindings and the singletons; the owners of the instances dispose them.
        /// </summary>
        public void Dispose()
        {
            _bindings = null;
            _singletons = null;
        }

        private object Create(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidOperationException($"Can't create an instance of {type}");

            var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderBy(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException($"{type} has no public constructor");

            var parameters = constructor.GetParameters();
            var args = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                var parameter = parameters[i];
                if (!_bindings.ContainsKey(parameter.ParameterType) && parameter.HasDefaultValue)
                    args[i] = parameter.DefaultValue;
                else
                    args[i] = Resolve(parameter.ParameterType);
            }

            try
            {
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
