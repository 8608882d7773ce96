using Entitas;

public sealed partial class StateContext {

    public StateEntity goalsCompletedEntity {
        get { return GetGroup(StateMatcher.GoalsCompleted).GetSingleEntity(); }
    }

    public bool isGoalsCompleted {
        get { return goalsCompletedEntity != null; }
        set {
            var entity = goalsCompletedEntity;
            // True adds the flag entity only if absent, false destroys it only if present.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGoalsCompleted = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
