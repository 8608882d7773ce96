/*
 * Keeps the context's single TurnCounter entity, which holds a turn count, with accessors to read,
 * create, replace or remove it.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity turnCounterEntity {
        get {
            return GetGroup(GameMatcher.TurnCounter).GetSingleEntity();
        }
    }

    /// <summary>
    /// Dereferences the entity directly, so reading it with no TurnCounter entity throws a
    /// NullReferenceException.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent turnCounter { get { return turnCounterEntity.turnCounter; } }
    public bool hasTurnCounter { get { return turnCounterEntity != null; } }

    public GameEntity SetTurnCounter(int newTurnCount) {
        // Refuses a second TurnCounter entity, because the group lookup throws once more than one
        // entity holds the component.
        if (hasTurnCounter) {
            throw new EntitasException("Could not set TurnCounter!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent!",
                "You should check if the context already has a turnCounterEntity before setting it or use context.ReplaceTurnCounter().");
        }
        var entity = CreateEntity();
        entity.AddTurnCounter(newTurnCount);
        return entity;
    }

    public void ReplaceTurnCounter(int newTurnCount) {
        var entity = turnCounterEntity;
        if (entity == null) {
            // Creates the counter when missing, so ReplaceTurnCounter is the call that works
            // whether or not it already exists.
            entity = SetTurnCounter(newTurnCount);
        } else {
            entity.ReplaceTurnCounter(newTurnCount);
        }
    }

    public void RemoveTurnCounter() {
        turnCounterEntity.Destroy();
    }
}
