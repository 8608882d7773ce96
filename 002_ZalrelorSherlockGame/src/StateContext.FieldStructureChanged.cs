using Entitas;

public sealed partial class StateContext {

    public StateEntity fieldStructureChangedEntity {
        get { return GetGroup(StateMatcher.FieldStructureChanged).GetSingleEntity(); }
    }

    public bool isFieldStructureChanged {
        get { return fieldStructureChangedEntity != null; }
        set {
            var entity = fieldStructureChangedEntity;
            // Setting true twice keeps one flag entity; setting false destroys that entity rather
            // than removing a component.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFieldStructureChanged = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
