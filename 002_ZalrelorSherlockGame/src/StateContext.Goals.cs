using Entitas;

public sealed partial class StateContext {

    public StateEntity goalsEntity {
        get { return GetGroup(StateMatcher.Goals).GetSingleEntity(); }
    }

    /// <summary>
    /// With no goals entity this throws a NullReferenceException; test hasGoals first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent goals { get { return goalsEntity.goals; } }
    public bool hasGoals { get { return goalsEntity != null; } }

    public StateEntity SetGoals(Zalrelor.Sherlock.Game.Model.IModelList<Zalrelor.Sherlock.Game.Model.Goal.IGoal> newCurrent) {
        // Throws rather than overwrite an existing goals list; ReplaceGoals overwrites.
        if (hasGoals) {
            throw new EntitasException("Could not set Goals!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent!",
                "You should check if the context already has a goalsEntity before setting it or use context.ReplaceGoals().");
        }
        var entity = CreateEntity();
        entity.AddGoals(newCurrent);
        return entity;
    }

    public void ReplaceGoals(Zalrelor.Sherlock.Game.Model.IModelList<Zalrelor.Sherlock.Game.Model.Goal.IGoal> newCurrent) {
        var entity = goalsEntity;
        if (entity == null) {
            entity = SetGoals(newCurrent);
        } else {
            entity.ReplaceGoals(newCurrent);
        }
    }

    public void RemoveGoals() {
        // Destroys the entity holding the list and throws when there is none.
        goalsEntity.Destroy();
    }
}
