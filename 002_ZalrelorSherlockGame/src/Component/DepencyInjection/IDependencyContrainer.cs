using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.DepencyInjection
{
    /// <summary>Контейнер зависимостей.</summary>
    public interface IDependencyContrainer
    {
        /// <summary>
        /// Описывает связь интерфейса и реализации.
        /// </summary>
        /// <typeparam name="TInterface">Тип интерфейса.</typeparam>
        /// <typeparam name="TClass">Тип класса.</typeparam>
        /// <returns>Контейнер зависимостей.</returns>
        IDependencyContrainer BindTo<TInterface, TClass>() where TClass : class, TInterface
            where TInterface : class;

        /// <summary>
        /// Описывает связь интерфейса с экземпляром.
        /// </summary>
        /// <param name="instance">Экземпляр.</param>
        /// <typeparam name="T">Тип интерфейса.</typeparam>
        /// <returns>Контейнер зависимостей.</returns>
        IDependencyContrainer BindTo<T>(T instance) where T : class;

        /// <summary>
        /// Описывает связь типа с экземпляром этого же типа.
        /// </summary>
        /// <typeparam name="T">Тип класса.</typeparam>
        /// <returns>Контейнер зависимостей.</returns>
        IDependencyContrainer BindToSelf<T>() where T : class;

        /// <summary>
        /// Описывает связь интерфейса и реализации как одиночку.
        /// </summary>
        /// <typeparam name="TInterface">Тип интерфейса.</typeparam>
        /// <typeparam name="TClass">Тип класса.</typeparam>
        /// <returns>Контейнер зависимостей.</returns>
        IDependencyContrainer BindSingleton<TInterface, TClass>() where TClass : class, TInterface
            where TInterface : class;

        /// <summary>
        /// Описывает класс как одиночку.
        /// </summary>
        /// <typeparam name="TClass">Тип класса.</typeparam>
        /// <returns>Контейнер зависимостей.</returns>
        IDependencyContrainer BindSingleton<TClass>() where TClass : class;

        /// <summary>
        /// Содержит ли контейнер зависимость указанного типа.
        /// </summary>
        /// <typeparam name="T">Тип класса или интерфейса.</typeparam>
        /// <returns>true, если связка есть.</returns>
        bool ContainsBindingFor<T>() where T : class;

        /// <summary>
        /// Разрешает зависимость.
        /// </summary>
        /// <typeparam name="T">Тип зависимости.</typeparam>
        /// <returns>Зависимость.</returns>
        T Resolve<T>() where T : class;
    }
}
