using Entitas;

public sealed partial class StateContext {

    public StateEntity levelEntity {
        get { return GetGroup(StateMatcher.Level).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent level { get { return levelEntity.level; } }
    public bool hasLevel { get { return levelEntity != null; } }

    public StateEntity SetLevel(int newValue) {
        // At most one level entity exists; Set throws when one is already there.
        if (hasLevel) {
            throw new EntitasException("Could not set Level!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent!",
                "You should check if the context already has a levelEntity before setting it or use context.ReplaceLevel().");
        }
        var entity = CreateEntity();
        entity.AddLevel(newValue);
        return entity;
    }

    public void ReplaceLevel(int newValue) {
        var entity = levelEntity;
        if (entity == null) {
            entity = SetLevel(newValue);
        } else {
            entity.ReplaceLevel(newValue);
        }
    }

    public void RemoveLevel() {
        // The entity itself is destroyed; with no level set this throws a NullReferenceException.
        levelEntity.Destroy();
    }
}
