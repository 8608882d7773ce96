using Entitas;

public sealed partial class StateContext {

    public StateEntity passiveBoosterMovesEntity {
        get { return GetGroup(StateMatcher.PassiveBoosterMoves).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent passiveBoosterMoves { get { return passiveBoosterMovesEntity.passiveBoosterMoves; } }
    /// <summary>
    /// False when no entity carries the moves count; passiveBoosterMoves then throws on read.
    /// </summary>
    public bool hasPassiveBoosterMoves { get { return passiveBoosterMovesEntity != null; } }

    public StateEntity SetPassiveBoosterMoves(int newMovesCount) {
        // Only one such entity may exist, so a repeated Set throws.
        if (hasPassiveBoosterMoves) {
            throw new EntitasException("Could not set PassiveBoosterMoves!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent!",
                "You should check if the context already has a passiveBoosterMovesEntity before setting it or use context.ReplacePassiveBoosterMoves().");
        }
        var entity = CreateEntity();
        entity.AddPassiveBoosterMoves(newMovesCount);
        return entity;
    }

    public void ReplacePassiveBoosterMoves(int newMovesCount) {
        var entity = passiveBoosterMovesEntity;
        // With no entity yet, Replace creates one through Set.
        if (entity == null) {
            entity = SetPassiveBoosterMoves(newMovesCount);
        } else {
            entity.ReplacePassiveBoosterMoves(newMovesCount);
        }
    }

    public void RemovePassiveBoosterMoves() {
        // Destroys the whole entity; throws when none exists.
        passiveBoosterMovesEntity.Destroy();
    }
}
