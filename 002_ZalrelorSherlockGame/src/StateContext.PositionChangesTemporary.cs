using Entitas;

public sealed partial class StateContext {

    public StateEntity positionChangesTemporaryEntity {
        get { return GetGroup(StateMatcher.PositionChangesTemporary).GetSingleEntity(); }
    }

    public bool isPositionChangesTemporary {
        get { return positionChangesTemporaryEntity != null; }
        set {
            var entity = positionChangesTemporaryEntity;
            // Only a change of value acts, so repeated true never creates a second flag entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPositionChangesTemporary = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
