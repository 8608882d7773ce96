using Entitas;

public sealed partial class StateContext {

    public StateEntity stateProcessedEntity {
        get { return GetGroup(StateMatcher.StateProcessed).GetSingleEntity(); }
    }

    public bool isStateProcessed {
        get { return stateProcessedEntity != null; }
        set {
            var entity = stateProcessedEntity;
            // True creates the flag entity only when absent; false destroys it only when present.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isStateProcessed = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
