/*
 * Builds Entitas observers on a context. The single-matcher form wraps the matcher in a trigger on
 * the Added event. The params form turns each trigger into a context group plus the group event to
 * watch, and creates one Observer across all of them.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    public static class ObserverContextExtension
    {
        public static IObserver<TEntity> CreateObserver<TEntity>([NotNull] this IContext<TEntity> context,
            [NotNull] IMatcher<TEntity> matcher)
            where TEntity : class, IEntity
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (matcher == null)
            {
                throw new ArgumentNullException(nameof(matcher));
            }

            // Only additions to the matching group are observed, not removals.
            return context.CreateObserver(new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added));
        }

        public static IObserver<TEntity> CreateObserver<TEntity>([NotNull] this IContext<TEntity> context,
            [NotNull] [NotEmpty] params TriggerOnEvent<TEntity>[] triggers)
            where TEntity : class, IEntity
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Null and empty arrays are both rejected, with the same exception.
            if (triggers == null || triggers.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(triggers), triggers);
            }

            // Two parallel arrays: entry i of groups and entry i of eventTypes come from the same
            // trigger, so their order must stay aligned.
            var groups = new IGroup<TEntity>[triggers.Length];
            var eventTypes = new GroupEvent[triggers.Length];
            for (int i = 0, count = triggers.Length; i < count; i++)
            {
                groups[i] = context.GetGroup(triggers[i].matcher);
                eventTypes[i] = triggers[i].groupEvent;
            }

            return new Observer<TEntity>(groups, eventTypes);
        }
    }
}
