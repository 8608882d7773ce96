/*
 * Marks turn completion with a single flag entity whose presence is the flag's value.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity turnCompleteEntity {
        get { return GetGroup(GameMatcher.TurnComplete).GetSingleEntity(); }
    }

    public bool isTurnComplete {
        get { return turnCompleteEntity != null; }
        set {
            var entity = turnCompleteEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isTurnComplete = true;
                } else {
                    // Destroys the whole entity, so any other components on it are lost too.
                    entity.Destroy();
                }
            }
        }
    }
}
