using Entitas;

public sealed partial class StateContext {

    public StateEntity finishGameEntity {
        get { return GetGroup(StateMatcher.FinishGame).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent finishGame { get { return finishGameEntity.finishGame; } }
    public bool hasFinishGame { get { return finishGameEntity != null; } }

    public StateEntity SetFinishGame(Zalrelor.Sherlock.Game.Controller.Gameplay.GameFinishState newState, Zalrelor.Sherlock.Game.Controller.Gameplay.ILeaveGameDelegate newLeaveGameDelegate) {
        // Only one entity may carry this component; a second Set throws, so callers that may
        // repeat use ReplaceFinishGame.
        if (hasFinishGame) {
            throw new EntitasException("Could not set FinishGame!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent!",
                "You should check if the context already has a finishGameEntity before setting it or use context.ReplaceFinishGame().");
        }
        var entity = CreateEntity();
        entity.AddFinishGame(newState, newLeaveGameDelegate);
        return entity;
    }

    public void ReplaceFinishGame(Zalrelor.Sherlock.Game.Controller.Gameplay.GameFinishState newState, Zalrelor.Sherlock.Game.Controller.Gameplay.ILeaveGameDelegate newLeaveGameDelegate) {
        var entity = finishGameEntity;
        // With no entity yet, Replace falls back to Set and creates one.
        if (entity == null) {
            entity = SetFinishGame(newState, newLeaveGameDelegate);
        } else {
            entity.ReplaceFinishGame(newState, newLeaveGameDelegate);
        }
    }

    public void RemoveFinishGame() {
        // Destroys the whole entity, not just the component, and throws a NullReferenceException
        // when none exists.
        finishGameEntity.Destroy();
    }
}
