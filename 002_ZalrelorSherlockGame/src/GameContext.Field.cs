/*
 * Keeps the context's single Field entity, which carries a width and height, and offers lookup,
 * create, replace and remove operations on it.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity fieldEntity {
        get {
            // GetSingleEntity returns null when no entity has the component and throws if more
            // than one does, so at most one Field entity may exist.
            return GetGroup(GameMatcher.Field).GetSingleEntity();
        }
    }

    /// <summary>
    /// Reads the entity directly, so with no Field entity this throws a NullReferenceException;
    /// check hasField first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent @field { get { return fieldEntity.@field; } }
    public bool hasField { get { return fieldEntity != null; } }

    public GameEntity SetField(int newWidth, int newHeight) {
        if (hasField) {
            throw new EntitasException("Could not set Field!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent!",
                "You should check if the context already has a fieldEntity before setting it or use context.ReplaceField().");
        }
        var entity = CreateEntity();
        entity.AddField(newWidth, newHeight);
        return entity;
    }

    public void ReplaceField(int newWidth, int newHeight) {
        var entity = fieldEntity;
        if (entity == null) {
            // Falls back to SetField, so ReplaceField works whether or not the entity exists yet.
            entity = SetField(newWidth, newHeight);
        } else {
            entity.ReplaceField(newWidth, newHeight);
        }
    }

    public void RemoveField() {
        fieldEntity.Destroy();
    }
}
