using Entitas;

public sealed partial class StateContext {

    public StateEntity gameplayPauseEntity {
        get { return GetGroup(StateMatcher.GameplayPause).GetSingleEntity(); }
    }

    public bool isGameplayPause {
        get { return gameplayPauseEntity != null; }
        set {
            var entity = gameplayPauseEntity;
            // Only a change acts: true creates the pause entity, false destroys it; repeated
            // values are ignored.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGameplayPause = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
