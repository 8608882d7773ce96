/*
 * Typed lookups over Entitas entity indices. Each method fetches an index by its Contexts key,
 * casts it to the index kind and key type it was registered with, then queries it. Primary indices
 * give one entity, or null for an absent key; plain indices give the set of entities that share
 * the key.
 */
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

/// <summary>
/// Lookups through the entity indices that Contexts.InitializeEntityIndices registers, by the same
/// names.
/// </summary>
public static class ContextsExtensions {

    public static GameEntity GetEntityWithId(this GameContext context, int value) {
        // If the registered index has a different entity or key type, the cast fails with
        // InvalidCastException.
        return ((PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static ViewEntity GetEntityWithId(this ViewContext context, int value) {
        return ((PrimaryEntityIndex<ViewEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static StateEntity GetEntityWithId(this StateContext context, int value) {
        return ((PrimaryEntityIndex<StateEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static AnimationEntity GetEntityWithId(this AnimationContext context, int value) {
        return ((PrimaryEntityIndex<AnimationEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static HashSet<GameEntity> GetEntitiesWithPosition(this GameContext context, Position value) {
        return ((EntityIndex<GameEntity, Position>)context.GetEntityIndex(Contexts.Position)).GetEntities(value);
    }

    /// <summary>
    /// Because this is a primary index keyed by source id, there can be at most one animation
    /// entity per source.
    /// </summary>
    public static AnimationEntity GetEntityWithRadialExplosionAnimationParam(this AnimationContext context, int sourceId) {
        return ((PrimaryEntityIndex<AnimationEntity, int>)context.GetEntityIndex(Contexts.RadialExplosionAnimationParam)).GetEntity(sourceId);
    }

    /// <summary>
    /// Several game entities can share one head entity id, so this returns a set rather than one
    /// entity.
    /// </summary>
    public static HashSet<GameEntity> GetEntitiesWithStatuette(this GameContext context, int headEntityId) {
        return ((EntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.Statuette)).GetEntities(headEntityId);
    }
}
