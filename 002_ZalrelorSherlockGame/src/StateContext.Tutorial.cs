using Entitas;

public sealed partial class StateContext {

    public StateEntity tutorialEntity {
        get { return GetGroup(StateMatcher.Tutorial).GetSingleEntity(); }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent tutorial { get { return tutorialEntity.tutorial; } }
    /// <summary>
    /// False when no tutorial entity exists; reading tutorial then throws a NullReferenceException.
    /// </summary>
    public bool hasTutorial { get { return tutorialEntity != null; } }

    public StateEntity SetTutorial(bool newIsStepInProgress) {
        // Set throws if a tutorial entity exists; ReplaceTutorial updates the step flag or creates
        // the entity.
        if (hasTutorial) {
            throw new EntitasException("Could not set Tutorial!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent!",
                "You should check if the context already has a tutorialEntity before setting it or use context.ReplaceTutorial().");
        }
        var entity = CreateEntity();
        entity.AddTutorial(newIsStepInProgress);
        return entity;
    }

    public void ReplaceTutorial(bool newIsStepInProgress) {
        var entity = tutorialEntity;
        if (entity == null) {
            entity = SetTutorial(newIsStepInProgress);
        } else {
            entity.ReplaceTutorial(newIsStepInProgress);
        }
    }

    public void RemoveTutorial() {
        // Throws when no tutorial entity exists.
        tutorialEntity.Destroy();
    }
}
