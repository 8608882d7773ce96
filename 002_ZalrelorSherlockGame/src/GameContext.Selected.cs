/*
 * Represents Selected as a flag carried by at most one entity in the context.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity selectedEntity {
        get { return GetGroup(GameMatcher.Selected).GetSingleEntity(); }
    }

    public bool isSelected {
        get { return selectedEntity != null; }
        set {
            var entity = selectedEntity;
            // Acts only on a change of state, so setting the current value again creates or
            // destroys nothing.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isSelected = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
