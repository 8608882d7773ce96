/*
 * Holds FallLocked as a single flag entity in the context; setting it true adds one only if none
 * exists, and false destroys the existing one.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity fallLockedEntity {
        get {
            return GetGroup(GameMatcher.FallLocked).GetSingleEntity();
        }
    }

    public bool isFallLocked {
        get { return fallLockedEntity != null; }
        set {
            var entity = fallLockedEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFallLocked = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
