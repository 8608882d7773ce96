using System;
using System.Collections.Generic;
using DesperateDevs.Utils;
using Entitas;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для контекста игрового уровня.
    /// </summary>
    public static class CommonContextExtension
    {
        #region Поля (закрытые)

        /// <summary>
        /// Закешированные индексы компонентов по имени контекста и типу компонента.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<Tuple<string, Type>, int[]> _implIndices = new Dictionary<Tuple<string, Type>, int[]>();

        /// <summary>
        /// Буфер для расчета индексов.
        /// </summary>
        private static readonly List<int> _indicesBuffer = new List<int>();

        #endregion

        #region Методы (общедоступные)

        /// <summary>
        /// Определяет индексы компонентов данного контекста, типы которых совпадают с указанным
        /// или являются реализацией указанного интерфейса.
        /// </summary>
        /// <typeparam name="TInterfaceType">Тип компонента.</typeparam>
        /// <param name="contextInfo">Мета-информация о контексте.</param>
        [NotNull]
        public static int[] FindImplIndices<TInterfaceType>([NotNull] this ContextInfo contextInfo)
            where TInterfaceType : IComponent
        {
            if (contextInfo == null)
            {
                throw new ArgumentNullException(nameof(contextInfo));
            }

            int[] result;
            // The key pairs the context name with the type, so the same interface gets separate
            // cached results per context.
            var key = new Tuple<string, Type>(contextInfo.name, typeof(TInterfaceType));

            // Пробуем взять результат из кеша
            if (_implIndices.TryGetValue(key, out result))
            {
                // The cached array is shared between callers and must not be modified.
                return result;
            }

            // Computed once per key; later calls never rescan the component types.
            result = contextInfo.componentTypes.FindImplIndices<TInterfaceType>();

            _implIndices[key] = result;

            return result;
        }

        /// <summary>
        /// Определяет индексы компонентов данного контекста, типы которых совпадают с указанным
        /// или являются реализацией указанного интерфейса.
        /// </summary>
        /// <typeparam name="TInterfaceType">Тип компонента.</typeparam>
        /// <param name="types">Список типов компонентов.</param>
        [NotNull]
        public static int[] FindImplIndices<TInterfaceType>([NotNull] this Type[] types)
            where TInterfaceType : IComponent
        {
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }

            // The shared static buffer makes this not reentrant and not thread-safe; the returned
            // array is a copy, so callers never see the buffer.
            var indices = _indicesBuffer;
            indices.Clear();

            var interfaceType = typeof(TInterfaceType);

            // Проходимся с конца, для оптимизации
            for (var i = types.Length - 1; i >= 0; i--)
            {
                var ty = types[i];
                if (interfaceType.IsAssignableFrom(ty))
                {
                    // Indices come out in descending order because of the reverse loop, for
                    // example types [A, B, A] give [2, 0].
                    indices.Add(i);
                }
            }

            return indices.ToArray();
        }

        /// <summary>
        /// Определяет индексы компонентов данного контекста, типы которых совпадают с указанным интерфейсом.
        /// </summary>
        /// <typeparam name="TInterfaceType">Тип компонента.</typeparam>
        /// <param name="context">Контекст.</param>
        [NotNull]
        public static int[] FindImplIndices<TInterfaceType>([NotNull] this IContext context)
            where TInterfaceType : IComponent
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Goes through the cached overload, so the scan happens only once per context and
            // type.
            return context.contextInfo.FindImplIndices<TInterfaceType>();
        }

        /// <summary>
        /// Определяет индексы компонентов данного контекста, типы которых совпадают с указанным интерфейсом.
        /// </summary>
        /// <typeparam name="TInterfaceType">Тип компонента.</typeparam>
        /// <param name="entity">Сущность компонента.</param>
        [NotNull]
        public static int[] FindImplIndices<TInterfaceType>([NotNull] this IEntity entity)
            where TInterfaceType : IComponent
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            return entity.contextInfo.FindImplIndices<TInterfaceType>();
        }

        /// <summary>
        /// Возвращает список компонентов.
        /// </summary>
        /// <param name="entity">Сущность компонента.</param>
        /// <param name="buffer">Буфер для возвращаемого результата.</param>
        /// <typeparam name="TComponent">Тип компонента.</typeparam>
        [NotNull]
        public static IList<TComponent> GetComponents<TComponent>([NotNull] this IEntity entity,
                                                                  [NotNull] IList<TComponent> buffer)
            where TComponent : class, IComponent
        {
            // The entity is not checked here; a null entity fails inside FindImplIndices.
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var implIndices = entity.FindImplIndices<TComponent>();
            var length = implIndices.Length;

            // Важно очищать каждый раз
            buffer.Clear();

            for (var i = 0; i < length; i++)
            {
                var index = implIndices[i];

                if (entity.HasComponent(index))
                {
                    // Only components present on the entity are added, so an empty buffer means
                    // none are attached.
                    buffer.Add((TComponent)entity.GetComponent(index));
                }
            }

            return buffer;
        }

        /// <summary>
        /// Возвращает состояние наличия компонента, типы которого реализует указанный интерфейс.
        /// </summary>
        /// <param name="entity">Сущность компонента.</param>
        /// <typeparam name="TInterfaceType">Тип компонента.</typeparam>
        public static bool HasAnyImplComponent<TInterfaceType>([NotNull] this IEntity entity)
            where TInterfaceType : IComponent
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            var implIndices = entity.FindImplIndices<TInterfaceType>();
            var length      = implIndices.Length;

            for (var i = 0; i < length; i++)
            {
                var index = implIndices[i];

                if (entity.HasComponent(index))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Копирует все компоненты, реализации которых совпадают с указанным интерфейсом,
        /// в указанную сущность.
        /// </summary>
        /// <param name="entity">Исходная сущность.</param>
        /// <param name="target">Целевая сущность.</param>
        /// <typeparam name="TInterfaceType">Тип копируемых компонентов.</typeparam>
        public static void CopyAnyImplComponent<TInterfaceType>([NotNull] this IEntity entity, [NotNull] IEntity target)
            where TInterfaceType : IComponent
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            var implIndices = entity.FindImplIndices<TInterfaceType>();
            var length      = implIndices.Length;

            for (var i = 0; i < length; i++)
            {
                var index = implIndices[i];

                // Absent components are skipped, so copying from an entity without any matching
                // component is a no-op.
                if (entity.HasComponent(index))
                {
                    var sourceComponent = entity.GetComponent(index);

                    // Создаем новый объект, чтобы получить нормальные данные из пула
                    var targetComponent = target.CreateComponent(index, sourceComponent.GetType());

                    // Only public members are copied, so private state is not carried over.
                    sourceComponent.CopyPublicMemberValues(targetComponent);

                    // Adding throws if the target already has a component at this index.
                    target.AddComponent(index, targetComponent);
                }
            }
        }

        /// <summary>
        /// Удаляет все компоненты, реализации которых совпадают с указанным интерфейсом.
        /// </summary>
        /// <param name="entity">Сущность.</param>
        /// <typeparam name="TInterfaceType">Тип компонентов.</typeparam>
        public static void RemoveAnyImplComponent<TInterfaceType>([NotNull] this IEntity entity)
            where TInterfaceType : IComponent
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // If no type matches the interface, nothing is removed, since an empty array would
            // make RemoveComponents remove every component.
            var implIndices = entity.FindImplIndices<TInterfaceType>();
            if (implIndices.Length > 0)
            {
                entity.RemoveComponents(implIndices);
            }
        }

        /// <summary>
        /// Удаляет компоненты.
        /// </summary>
        /// <param name="entity">Сущность.</param>
        /// <param name="indices">Индексы компонентов. Если отсутствуют, то будут удалены все.</param>
        public static void RemoveComponents([NotNull] this IEntity entity, params int[] indices)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // A null array throws here; an empty array means remove all components.
            var length = indices.Length;

            if (length > 0)
            {
                for (var i = 0; i < length; i++)
                {
                    var index = indices[i];
                    // Missing components are skipped, so removing an index that is not present
                    // does not throw.
                    if (entity.HasComponent(index))
                    {
                        entity.RemoveComponent(indices[i]);
                    }
                }
            }
            else
            {
                entity.RemoveAllComponents();
            }
        }

        /// <summary>
        /// Помечает все сущности как уничтоженные.
        /// </summary>
        /// <param name="entities">Набор сущностей.</param>
        /// <typeparam name="TEntity">Тип сущностей.</typeparam>
        public static void MarkDestroyed<TEntity>([CanBeNull] this IReadOnlyList<TEntity> entities)
            where TEntity : class, IDestroyedEntity
        {
            // Null is accepted and treated as an empty list.
            if (entities != null)
            {
                for (int i = 0, cnt = entities.Count; i < cnt; i++)
                {
                    entities[i].isDestroyed = true;
                }
            }
        }

        /// <summary>
        /// Выбрасывает exception, если индекс компонента не принадоежит контексту.
        /// </summary>
        /// <param name="context">Контекст.</param>
        /// <param name="componentIndex">Индекс компонента.</param>
        /// <typeparam name="TEntity">Тип сущности для контекста.</typeparam>
        public static void CheckIsComponentIndexValid<TEntity>([NotNull] this IContext<TEntity> context, int componentIndex)
            where TEntity : class, IEntity
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Valid range is 0 up to the component type count minus one.
            if (componentIndex < 0 || componentIndex >= context.contextInfo.componentTypes.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(componentIndex));
            }
        }

        #endregion
    }
}
