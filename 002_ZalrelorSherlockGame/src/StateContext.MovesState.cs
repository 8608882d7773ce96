using Entitas;

public sealed partial class StateContext {

    public StateEntity movesStateEntity {
        get { return GetGroup(StateMatcher.MovesState).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent movesState { get { return movesStateEntity.movesState; } }
    public bool hasMovesState { get { return movesStateEntity != null; } }

    public StateEntity SetMovesState(int newCount, int newAddedCount, int newActivatedCount, int newOutOfMovesCount) {
        // Only one moves-state entity may exist; calling Set again throws instead of overwriting
        // the four counters.
        if (hasMovesState) {
            throw new EntitasException("Could not set MovesState!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent!",
                "You should check if the context already has a movesStateEntity before setting it or use context.ReplaceMovesState().");
        }
        var entity = CreateEntity();
        entity.AddMovesState(newCount, newAddedCount, newActivatedCount, newOutOfMovesCount);
        return entity;
    }

    public void ReplaceMovesState(int newCount, int newAddedCount, int newActivatedCount, int newOutOfMovesCount) {
        var entity = movesStateEntity;
        // Replace creates the entity when missing, so it also serves as the first write of the
        // counters.
        if (entity == null) {
            entity = SetMovesState(newCount, newAddedCount, newActivatedCount, newOutOfMovesCount);
        } else {
            entity.ReplaceMovesState(newCount, newAddedCount, newActivatedCount, newOutOfMovesCount);
        }
    }

    public void RemoveMovesState() {
        // Throws a NullReferenceException when no moves state exists.
        movesStateEntity.Destroy();
    }
}
