using Entitas;

public sealed partial class StateContext {

    public StateEntity gameStateEntity {
        get { return GetGroup(StateMatcher.GameState).GetSingleEntity(); }
    }

    /// <summary>
    /// Throws a NullReferenceException when no entity holds the game state; check hasGameState
    /// first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent gameState { get { return gameStateEntity.gameState; } }
    public bool hasGameState { get { return gameStateEntity != null; } }

    public StateEntity SetGameState(Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newCurrent, Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newPrevious) {
        // A second Set throws instead of overwriting the current and previous states.
        if (hasGameState) {
            throw new EntitasException("Could not set GameState!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent!",
                "You should check if the context already has a gameStateEntity before setting it or use context.ReplaceGameState().");
        }
        var entity = CreateEntity();
        entity.AddGameState(newCurrent, newPrevious);
        return entity;
    }

    public void ReplaceGameState(Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newCurrent, Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newPrevious) {
        var entity = gameStateEntity;
        // Creates the entity on first use, so Replace works whether or not the state exists.
        if (entity == null) {
            entity = SetGameState(newCurrent, newPrevious);
        } else {
            entity.ReplaceGameState(newCurrent, newPrevious);
        }
    }

    public void RemoveGameState() {
        gameStateEntity.Destroy();
    }
}
