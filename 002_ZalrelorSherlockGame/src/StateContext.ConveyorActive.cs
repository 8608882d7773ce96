using Entitas;

public sealed partial class StateContext {

    /// <summary>
    /// Null when no entity has the flag; Entitas throws if more than one does.
    /// </summary>
    public StateEntity conveyorActiveEntity {
        get { return GetGroup(StateMatcher.ConveyorActive).GetSingleEntity(); }
    }

    public bool isConveyorActive {
        get { return conveyorActiveEntity != null; }
        set {
            var entity = conveyorActiveEntity;
            // Only a change of state acts; deactivating destroys the entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isConveyorActive = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
