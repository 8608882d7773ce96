using Entitas;

public sealed partial class StateContext {

    public StateEntity shuffleEntity {
        get { return GetGroup(StateMatcher.Shuffle).GetSingleEntity(); }
    }

    public bool isShuffle {
        get { return shuffleEntity != null; }
        set {
            var entity = shuffleEntity;
            // Repeated values do nothing; false destroys the shuffle flag entity when present.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isShuffle = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
