/*
 * Exposes FieldViewActive as a view-context flag whose value is whether a single entity carrying
 * it exists; the setter creates or destroys that entity only on change.
 */
using Entitas;

public sealed partial class ViewContext {

    public ViewEntity fieldViewActiveEntity {
        get { return GetGroup(ViewMatcher.FieldViewActive).GetSingleEntity(); }
    }

    public bool isFieldViewActive {
        get { return fieldViewActiveEntity != null; }
        set {
            var entity = fieldViewActiveEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFieldViewActive = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
