using Entitas;

public sealed partial class StateContext {

    public StateEntity findAvailablePlayerActionsIntentEntity {
        // Returns null when no entity has the flag; Entitas throws if more than one does.
        get { return GetGroup(StateMatcher.FindAvailablePlayerActionsIntent).GetSingleEntity(); }
    }

    public bool isFindAvailablePlayerActionsIntent {
        get { return findAvailablePlayerActionsIntentEntity != null; }
        set {
            var entity = findAvailablePlayerActionsIntentEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFindAvailablePlayerActionsIntent = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
