// Stand-in for the binding part of the Adic dependency-injection library: a small working
// replacement written from the calls that the game makes on it.
using System;

namespace Adic.Binding
{
    /// <summary>
    /// Makes bindings: Bind&lt;T&gt;() names the type that is resolved, the factory it returns names
    /// what the container hands out for it.
    /// </summary>
    public interface IBindingCreator
    {
        IBindingFactory Bind<T>();
    }

    /// <summary>
    /// Completes one binding started by <see cref="IBindingCreator.Bind{T}"/>. Each method returns the
    /// creator, so bindings can be chained.
    /// </summary>
    public interface IBindingFactory
    {
        /// <summary>Each resolve creates a new instance of the given type.</summary>
        IBindingCreator To(Type type);

        /// <summary>Each resolve returns this very instance.</summary>
        IBindingCreator To(object instance);

        /// <summary>Each resolve creates a new instance of the bound type itself.</summary>
        IBindingCreator ToSelf();

        /// <summary>
        /// The first resolve creates a TClass, every later resolve returns it. The instance is shared
        /// by every binding to the same TClass in the container.
        /// </summary>
        IBindingCreator ToSingleton<TClass>() where TClass : class;
    }

    /// <summary>What the container hands out for a bound type.</summary>
    internal enum BindingInstance
    {
        Transient,
        Instance,
        Singleton
    }

    /// <summary>One binding: the kind and either the concrete type or the instance.</summary>
    internal class BindingInfo
    {
        public BindingInfo(BindingInstance instanceType, Type type, object value)
        {
            this.instanceType = instanceType;
            this.type = type;
            this.value = value;
        }

        public BindingInstance instanceType { get; }

        public Type type { get; }

        public object value { get; }
    }

    /// <summary>Binding factory for one type; the finished binding is stored by the container.</summary>
    internal class BindingFactory : IBindingFactory
    {
        private readonly Type _bindingType;
        private readonly IBindingCreator _creator;
        private readonly Action<Type, BindingInfo> _add;

        public BindingFactory(Type bindingType, IBindingCreator creator, Action<Type, BindingInfo> add)
        {
            _bindingType = bindingType;
            _creator = creator;
            _add = add;
        }

        public IBindingCreator To(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (!_bindingType.IsAssignableFrom(type))
                throw new ArgumentException($"{type} is not assignable to {_bindingType}", nameof(type));
            return Add(new BindingInfo(BindingInstance.Transient, type, null));
        }

        public IBindingCreator To(object instance)
        {
            if (instance != null && !_bindingType.IsInstanceOfType(instance))
                throw new ArgumentException($"{instance.GetType()} is not assignable to {_bindingType}", nameof(instance));
            return Add(new BindingInfo(BindingInstance.Instance, instance?.GetType(), instance));
        }

        public IBindingCreator ToSelf()
        {
            return To(_bindingType);
        }

        public IBindingCreator ToSingleton<TClass>() where TClass : class
        {
            if (!_bindingType.IsAssignableFrom(typeof(TClass)))
                throw new ArgumentException($"{typeof(TClass)} is not assignable to {_bindingType}");
            return Add(new BindingInfo(BindingInstance.Singleton, typeof(TClass), null));
        }

        private IBindingCreator Add(BindingInfo info)
        {
            _add(_bindingType, info);
            return _creator;
        }
    }
}
