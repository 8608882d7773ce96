/*
 * Exposes GameData as a context-wide flag: it is true while one entity carries it, and setting it
 * false destroys that whole entity.
 */
using Entitas;

public sealed partial class GameContext {

    public GameEntity gameDataEntity {
        get { return GetGroup(GameMatcher.GameData).GetSingleEntity(); }
    }

    public bool isGameData {
        get { return gameDataEntity != null; }
        set {
            var entity = gameDataEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGameData = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
