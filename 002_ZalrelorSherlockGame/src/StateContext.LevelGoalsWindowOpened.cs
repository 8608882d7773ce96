using Entitas;

public sealed partial class StateContext {

    public StateEntity levelGoalsWindowOpenedEntity {
        get { return GetGroup(StateMatcher.LevelGoalsWindowOpened).GetSingleEntity(); }
    }

    /// <summary>
    /// Reading this with no window entity throws; hasLevelGoalsWindowOpened tells whether a show
    /// task is stored.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent levelGoalsWindowOpened { get { return levelGoalsWindowOpenedEntity.levelGoalsWindowOpened; } }
    public bool hasLevelGoalsWindowOpened { get { return levelGoalsWindowOpenedEntity != null; } }

    public StateEntity SetLevelGoalsWindowOpened(Zalrelor.Sherlock.Game.Controller.Gameplay.IShowLevelGoalsWindowTask newShowTask) {
        // Opening a second time through Set throws; ReplaceLevelGoalsWindowOpened swaps the stored
        // show task instead.
        if (hasLevelGoalsWindowOpened) {
            throw new EntitasException("Could not set LevelGoalsWindowOpened!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent!",
                "You should check if the context already has a levelGoalsWindowOpenedEntity before setting it or use context.ReplaceLevelGoalsWindowOpened().");
        }
        var entity = CreateEntity();
        entity.AddLevelGoalsWindowOpened(newShowTask);
        return entity;
    }

    public void ReplaceLevelGoalsWindowOpened(Zalrelor.Sherlock.Game.Controller.Gameplay.IShowLevelGoalsWindowTask newShowTask) {
        var entity = levelGoalsWindowOpenedEntity;
        if (entity == null) {
            entity = SetLevelGoalsWindowOpened(newShowTask);
        } else {
            entity.ReplaceLevelGoalsWindowOpened(newShowTask);
        }
    }

    public void RemoveLevelGoalsWindowOpened() {
        // Destroys the entity that holds the show task; throws a NullReferenceException when no
        // window is recorded.
        levelGoalsWindowOpenedEntity.Destroy();
    }
}
