/*
 * Exposes the AnimationFieldFallLock flag as one state entity whose presence means the lock is on.
 */
using Entitas;

public sealed partial class StateContext {

    public StateEntity animationFieldFallLockEntity {
        get { return GetGroup(StateMatcher.AnimationFieldFallLock).GetSingleEntity(); }
    }

    public bool isAnimationFieldFallLock {
        get { return animationFieldFallLockEntity != null; }
        set {
            var entity = animationFieldFallLockEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isAnimationFieldFallLock = true;
                } else {
                    // The whole entity is destroyed, not just its flag; GetSingleEntity above
                    // throws if more than one flagged entity exists.
                    entity.Destroy();
                }
            }
        }
    }
}
