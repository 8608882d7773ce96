/*
 * Builds Entitas any-of matchers that match an entity holding any component whose class implements
 * a given interface. The older methods scan a component type table, collect the indices of the
 * types that implement the interface, and pass those indices to the matching context's AnyOf. The
 * generic extension methods ask the context for the indices through FindImplIndices. The
 * per-entity overloads fix TEntity, so a caller only writes context.AnyImplOf<IFoo>().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
    public static class InterfaceMatcher
    {
        [NotNull]
        [Obsolete("Use AnyImplOf instead")]
        public static IMatcher<GameEntity> AnyOfGameImplementations([NotNull] Type componentInterfaceType)
        {
            // The null check runs before the matcher is built, so a missing type fails here rather
            // than inside FindImplementations.
            if (componentInterfaceType == null)
                throw new ArgumentNullException(nameof(componentInterfaceType));
            
            return GameMatcher.AnyOf(FindImplementations(
                    componentInterfaceType,
                    GameComponentsLookup.componentTypes));
        }

        [NotNull]
        [Obsolete("Use AnyImplOf instead")]
        public static IMatcher<InputEntity> AnyOfInputImplementations([NotNull] Type componentInterfaceType)
        {
            if (componentInterfaceType == null)
                throw new ArgumentNullException(nameof(componentInterfaceType));
            
            return InputMatcher.AnyOf(FindImplementations(
                    componentInterfaceType,
                    InputComponentsLookup.componentTypes));
        }

        [NotNull]
        [Obsolete("Use AnyImplOf instead")]
        public static IMatcher<ViewEntity> AnyOfViewImplementations([NotNull] Type componentInterfaceType)
        {
            if (componentInterfaceType == null)
                throw new ArgumentNullException(nameof(componentInterfaceType));
            
            return ViewMatcher.AnyOf(FindImplementations(
                    componentInterfaceType,
                    ViewComponentsLookup.componentTypes));
        }
        
        [NotNull]
        [Obsolete("Use FindImplIndices instead")]
        public static int[] FindImplementations([NotNull] Type interfaceType, [NotNull] Type[] types)
        {
            if (interfaceType == null)
                throw new ArgumentNullException(nameof(interfaceType));
            
            if (types == null)
                throw new ArgumentNullException(nameof(types));

            var indices = new List<int>();
            // The scan walks backwards, so the indices come out in descending order. For types [A,
            // B, C], where A and C implement the interface, the result is [2, 0].
            for (int i = types.Length - 1; i >= 0; i--)
            {
                var componentType = types[i];
                // GetInterfaces also returns interfaces that the type inherits through base
                // classes or other interfaces, so indirect implementations match too. If
                // interfaceType is a class rather than an interface, nothing matches.
                var componentInterfaces = componentType.GetInterfaces();

                if (componentInterfaces.Contains(interfaceType))
                    indices.Add(i);
            }

            // If no type implements the interface, the returned array is empty rather than null.
            return indices.ToArray();
        }

        /// <summary>
        /// Возвращает матчер, которы ищет любое совпадение с классами,
        /// реализующими определнный интерфейс. Обычно самый общий интерфейс - от Entitas.IComponent
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <typeparam name="TInterfaceType">Тип интерфейса</typeparam>
        /// <typeparam name="TEntity">Тип сущности</typeparam>
        [NotNull]
        public static IAnyOfMatcher<TEntity> AnyImplOf<TInterfaceType, TEntity>(
                    [NotNull] this IContext<TEntity> context)
                where TInterfaceType : IComponent
                where TEntity : class, IEntity
        {
            // The matcher contains whatever indices the context reports for TInterfaceType, so it
            // only covers component types that are registered in that context.
            return Matcher<TEntity>.AnyOf(context.FindImplIndices<TInterfaceType>());
        }

        [NotNull]
        public static IAnyOfMatcher<GameEntity> AnyImplOf<TInterfaceType>([NotNull] this IContext<GameEntity> context)
            where TInterfaceType : IComponent
        {
            // This overload only pins TEntity to GameEntity, so type inference needs just the
            // interface argument. The Animation and State overloads below do the same for their
            // contexts.
            return context.AnyImplOf<TInterfaceType, GameEntity>();
        }
        
        [NotNull]
        public static IAnyOfMatcher<AnimationEntity> AnyImplOf<TInterfaceType>([NotNull] this IContext<AnimationEntity> context)
            where TInterfaceType : IComponent
        {
            return context.AnyImplOf<TInterfaceType, AnimationEntity>();
        }
        
        [NotNull]
        public static IAnyOfMatcher<StateEntity> AnyImplOf<TInterfaceType>([NotNull] this IContext<StateEntity> context)
            where TInterfaceType : IComponent
        {
            return context.AnyImplOf<TInterfaceType, StateEntity>();
        }
    }
}
