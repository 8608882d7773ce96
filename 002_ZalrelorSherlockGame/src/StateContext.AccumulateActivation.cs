/*
 * Keeps the AccumulateActivation flag as one entity of the state context: setting true creates it,
 * setting false destroys it.
 */
using Entitas;

public sealed partial class StateContext {

    public StateEntity accumulateActivationEntity {
        get { return GetGroup(StateMatcher.AccumulateActivation).GetSingleEntity(); }
    }

    public bool isAccumulateActivation {
        get { return accumulateActivationEntity != null; }
        set {
            var entity = accumulateActivationEntity;
            // Acts only on a change, so setting true twice creates no second entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isAccumulateActivation = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
