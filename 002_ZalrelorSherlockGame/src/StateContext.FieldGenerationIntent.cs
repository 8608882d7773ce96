using Entitas;

public sealed partial class StateContext {

    /// <summary>
    /// Null when no entity has the flag; Entitas throws if more than one does.
    /// </summary>
    public StateEntity fieldGenerationIntentEntity {
        get { return GetGroup(StateMatcher.FieldGenerationIntent).GetSingleEntity(); }
    }

    public bool isFieldGenerationIntent {
        get { return fieldGenerationIntentEntity != null; }
        set {
            var entity = fieldGenerationIntentEntity;
            // Only a change of state acts, so a repeated intent never adds a second entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFieldGenerationIntent = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
