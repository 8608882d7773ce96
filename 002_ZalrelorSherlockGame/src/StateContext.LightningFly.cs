using Entitas;

public sealed partial class StateContext {

    public StateEntity lightningFlyEntity {
        get { return GetGroup(StateMatcher.LightningFly).GetSingleEntity(); }
    }

    public bool isLightningFly {
        get { return lightningFlyEntity != null; }
        set {
            var entity = lightningFlyEntity;
            // A no-op when the flag is already in the requested state; false destroys the flag
            // entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isLightningFly = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
