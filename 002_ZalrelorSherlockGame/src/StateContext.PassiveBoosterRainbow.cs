using Entitas;

public sealed partial class StateContext {

    public StateEntity passiveBoosterRainbowEntity {
        get { return GetGroup(StateMatcher.PassiveBoosterRainbow).GetSingleEntity(); }
    }

    public bool isPassiveBoosterRainbow {
        get { return passiveBoosterRainbowEntity != null; }
        set {
            var entity = passiveBoosterRainbowEntity;
            // Nothing happens unless the value changes; true creates a flag entity, false destroys
            // the existing one.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPassiveBoosterRainbow = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
