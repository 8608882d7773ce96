using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.DepencyInjection
{
    /// <summary>Зависимости.</summary>
    public interface IDependencyInjection
    {
        /// <summary>Контейнер с основными зависимостями игры.</summary>
        IDependencyContrainer main { get; }

        /// <summary>
        /// Создает контейнеры.
        /// </summary>
        void SetupContainers([NotNull] IDependencyContrainer contrainer);

        /// <summary>
        /// Описывает зависимости.
        /// </summary>
        void SetupDependencies();
    }
}
