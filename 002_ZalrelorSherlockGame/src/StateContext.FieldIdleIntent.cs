using Entitas;

public sealed partial class StateContext {

    public StateEntity fieldIdleIntentEntity {
        get { return GetGroup(StateMatcher.FieldIdleIntent).GetSingleEntity(); }
    }

    public bool isFieldIdleIntent {
        get { return fieldIdleIntentEntity != null; }
        set {
            var entity = fieldIdleIntentEntity;
            // Setting the value it already has does nothing; true adds a new flag entity, false
            // destroys the existing one.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFieldIdleIntent = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
