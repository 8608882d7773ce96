using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Class for working with id of IIdEntity.
    /// </summary>
    public static class IdExtension
    {
        /// <summary>
        /// Add id for given entity with current entity's creationIndex value.
        /// </summary>
        /// <param name="entity">The entity to add an id to.</param>
        public static void AddId([NotNull] this IIdEntity entity)
        {
            // The id comes from the Entitas creation index, so it is unique among entities of one
            // context.
            entity.AddId(entity.creationIndex);
        }

        /// <summary>
        /// Returns the instance id of the specified entity.
        /// </summary>
        /// <param name="entity">The entity to get an id of</param>
        /// <returns>id of the specified entity.</returns>
        public static int GetId([NotNull] this IIdEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (!entity.hasId)
            {
                entity.AddId();
            }

            return entity.id.value;
        }

        /// <summary>
        /// Add generated link between entity and linkEntity.
        /// </summary>
        public static void AddGenerated([NotNull] this GameEntity entity, [NotNull] GameEntity linkEntity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (linkEntity == null)
            {
                throw new ArgumentNullException(nameof(linkEntity));
            }

            // Linking an entity to itself is rejected.
            if (entity == linkEntity)
            {
                throw new ArgumentException("Invalid entity & linkEntity", nameof(linkEntity));
            }

            if (!entity.hasId)
            {
                entity.AddId();
            }

            if (!linkEntity.hasId)
            {
                linkEntity.AddId();
            }

            entity.AddGenerated(linkEntity.id.value);
            linkEntity.AddGenerated(entity.id.value);
        }
    }
}
