using Entitas;

public sealed partial class StateContext {

    public StateEntity playerActionFilterEntity {
        get { return GetGroup(StateMatcher.PlayerActionFilter).GetSingleEntity(); }
    }

    /// <summary>
    /// Throws a NullReferenceException when no filter is set; hasPlayerActionFilter checks first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent playerActionFilter { get { return playerActionFilterEntity.playerActionFilter; } }
    public bool hasPlayerActionFilter { get { return playerActionFilterEntity != null; } }

    public StateEntity SetPlayerActionFilter(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilter newFilter) {
        // A second Set throws rather than replacing the active filter; ReplacePlayerActionFilter
        // overwrites it.
        if (hasPlayerActionFilter) {
            throw new EntitasException("Could not set PlayerActionFilter!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent!",
                "You should check if the context already has a playerActionFilterEntity before setting it or use context.ReplacePlayerActionFilter().");
        }
        var entity = CreateEntity();
        entity.AddPlayerActionFilter(newFilter);
        return entity;
    }

    public void ReplacePlayerActionFilter(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilter newFilter) {
        var entity = playerActionFilterEntity;
        // Replace works with or without an existing filter, creating the entity when missing.
        if (entity == null) {
            entity = SetPlayerActionFilter(newFilter);
        } else {
            entity.ReplacePlayerActionFilter(newFilter);
        }
    }

    public void RemovePlayerActionFilter() {
        // Removes the filter by destroying its entity; throws when no filter is set.
        playerActionFilterEntity.Destroy();
    }
}
