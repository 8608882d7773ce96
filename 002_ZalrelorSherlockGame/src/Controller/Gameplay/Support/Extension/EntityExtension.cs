using Entitas;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для Entity.
    /// </summary>
    public static class EntityExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Возвращает значение флагового компонента.
        /// </summary>
        /// <param name="entity">Сущность.</param>
        /// <param name="componentIndex">Индекс компонента.</param>
        public static bool GetFlagComponentState([NotNull] this IEntity entity, int componentIndex)
        {
            if (entity == null)
            {
                throw new System.ArgumentNullException(nameof(entity));
            }

            return entity.HasComponent(componentIndex);
        }

        /// <summary>
        /// Задает значение флагового компонента.
        /// </summary>
        /// <param name="entity">Сущность.</param>
        /// <param name="componentIndex">Индекс компонента.</param>
        /// <param name="value">Значение.</param>
        public static void SetFlagComponentState([NotNull] this IEntity entity, int componentIndex, bool value)
        {
            // Null entity is rejected inside GetFlagComponentState.
            var curValue = entity.GetFlagComponentState(componentIndex);
            // Setting the current value again is a no-op, so adding twice never throws.
            if (value != curValue)
            {
                if (value)
                {
                    // Берем компонент из пула или создаем новый
                    var pool = entity.GetComponentPool(componentIndex);
                    // Reusing a pooled instance avoids allocation; a new one is created from the
                    // registered type only when the pool is empty.
                    var component = pool.Count > 0 ? pool.Pop() : entity.CreateComponent(componentIndex, entity.contextInfo.componentTypes.ElementAt(componentIndex));
                    entity.AddComponent(componentIndex, component);
                }
                else
                {
                    // Удаляем существующий
                    entity.RemoveComponent(componentIndex);
                }
            }
        }

        #endregion
    }
}
