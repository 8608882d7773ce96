using Entitas;

public sealed partial class StateContext {

    public StateEntity passiveBoosterBombsEntity {
        // Null when no entity matches; Entitas throws here if more than one entity has the
        // component.
        get { return GetGroup(StateMatcher.PassiveBoosterBombs).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent passiveBoosterBombs { get { return passiveBoosterBombsEntity.passiveBoosterBombs; } }
    public bool hasPassiveBoosterBombs { get { return passiveBoosterBombsEntity != null; } }

    public StateEntity SetPassiveBoosterBombs(int newComboCount) {
        // Set throws if the combo count already has an entity; Replace overwrites it or creates
        // one.
        if (hasPassiveBoosterBombs) {
            throw new EntitasException("Could not set PassiveBoosterBombs!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent!",
                "You should check if the context already has a passiveBoosterBombsEntity before setting it or use context.ReplacePassiveBoosterBombs().");
        }
        var entity = CreateEntity();
        entity.AddPassiveBoosterBombs(newComboCount);
        return entity;
    }

    public void ReplacePassiveBoosterBombs(int newComboCount) {
        var entity = passiveBoosterBombsEntity;
        if (entity == null) {
            entity = SetPassiveBoosterBombs(newComboCount);
        } else {
            entity.ReplacePassiveBoosterBombs(newComboCount);
        }
    }

    public void RemovePassiveBoosterBombs() {
        // Throws a NullReferenceException when nothing is set.
        passiveBoosterBombsEntity.Destroy();
    }
}
