using Entitas;

public sealed partial class StateContext {

    public StateEntity outOfMovesEntity {
        get { return GetGroup(StateMatcher.OutOfMoves).GetSingleEntity(); }
    }

    /// <summary>
    /// Throws when no entity carries the component; check hasOutOfMoves before reading the state.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent outOfMoves { get { return outOfMovesEntity.outOfMoves; } }
    public bool hasOutOfMoves { get { return outOfMovesEntity != null; } }

    public StateEntity SetOutOfMoves(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesState newState) {
        // A second Set throws; use ReplaceOutOfMoves to change the state of an existing entity.
        if (hasOutOfMoves) {
            throw new EntitasException("Could not set OutOfMoves!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent!",
                "You should check if the context already has a outOfMovesEntity before setting it or use context.ReplaceOutOfMoves().");
        }
        var entity = CreateEntity();
        entity.AddOutOfMoves(newState);
        return entity;
    }

    public void ReplaceOutOfMoves(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesState newState) {
        var entity = outOfMovesEntity;
        if (entity == null) {
            entity = SetOutOfMoves(newState);
        } else {
            entity.ReplaceOutOfMoves(newState);
        }
    }

    public void RemoveOutOfMoves() {
        // Destroys the entity outright and throws when none exists.
        outOfMovesEntity.Destroy();
    }
}
