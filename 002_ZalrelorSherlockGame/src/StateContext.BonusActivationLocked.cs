/*
 * Stores the BonusActivationLocked flag as the presence of one state entity; reading it is a null
 * test.
 */
using Entitas;

public sealed partial class StateContext {

    public StateEntity bonusActivationLockedEntity {
        get { return GetGroup(StateMatcher.BonusActivationLocked).GetSingleEntity(); }
    }

    public bool isBonusActivationLocked {
        get { return bonusActivationLockedEntity != null; }
        set {
            var entity = bonusActivationLockedEntity;
            // Only a change acts: true adds a flagged entity, false destroys the existing one.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isBonusActivationLocked = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
