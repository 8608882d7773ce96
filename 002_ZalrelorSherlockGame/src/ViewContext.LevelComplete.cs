/*
 * Keeps at most one LevelCompleteView entity in the view context, holding an
 * IShowLevelCompleteWindowTask, with read, set, replace and remove operations on it.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;

public sealed partial class ViewContext {

    public ViewEntity levelCompleteViewEntity {
        get {
            // Returns null when absent and throws if several entities carry the component.
            return GetGroup(ViewMatcher.LevelCompleteView).GetSingleEntity();
        }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent levelCompleteView { get { return levelCompleteViewEntity.levelCompleteView; } }
    public bool hasLevelCompleteView { get { return levelCompleteViewEntity != null; } }

    /// <summary>
    /// Throws EntitasException rather than adding a second entity, since a duplicate would break
    /// the single-entity lookup.
    /// </summary>
    public ViewEntity SetLevelCompleteView(IShowLevelCompleteWindowTask newValue) {
        if (hasLevelCompleteView) {
            throw new EntitasException("Could not set LevelCompleteView!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent!",
                "You should check if the context already has a levelCompleteViewEntity before setting it or use context.ReplaceLevelCompleteView().");
        }
        var entity = CreateEntity();
        entity.AddLevelCompleteView(newValue);
        return entity;
    }

    /// <summary>
    /// Suited to calls where the entity may or may not exist: it creates one through
    /// SetLevelCompleteView or replaces the stored task.
    /// </summary>
    public void ReplaceLevelCompleteView(IShowLevelCompleteWindowTask newValue) {
        var entity = levelCompleteViewEntity;
        if (entity == null) {
            entity = SetLevelCompleteView(newValue);
        } else {
            entity.ReplaceLevelCompleteView(newValue);
        }
    }

    public void RemoveLevelCompleteView() {
        // Throws a NullReferenceException when no such entity exists.
        levelCompleteViewEntity.Destroy();
    }
}
