/*
 * Treats FieldIdle as a context-wide flag held by at most one entity; setting it true creates that
 * entity and false destroys it.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity fieldIdleEntity {
        get { return GetGroup(GameMatcher.FieldIdle).GetSingleEntity(); }
    }

    public bool isFieldIdle {
        get { return fieldIdleEntity != null; }
        set {
            var entity = fieldIdleEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFieldIdle = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
