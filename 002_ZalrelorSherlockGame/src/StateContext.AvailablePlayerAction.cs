/*
 * Holds the available player action, its primary and secondary target ids and matched element ids,
 * on a single state entity with set, replace and remove.
 */
using Entitas;

public sealed partial class StateContext {

    public StateEntity availablePlayerActionEntity {
        get { return GetGroup(StateMatcher.AvailablePlayerAction).GetSingleEntity(); }
    }

    /// <summary>
    /// Reads through the entity, so with no action it throws a null reference; test
    /// hasAvailablePlayerAction first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent availablePlayerAction { get { return availablePlayerActionEntity.availablePlayerAction; } }
    public bool hasAvailablePlayerAction { get { return availablePlayerActionEntity != null; } }

    /// <summary>
    /// Set is for a context without the action; a second call throws EntitasException.
    /// </summary>
    public StateEntity SetAvailablePlayerAction(int newPrimaryTargetId, int newSecondaryTargetId, int[] newMatchedElementIds) {
        if (hasAvailablePlayerAction) {
            throw new EntitasException("Could not set AvailablePlayerAction!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent!",
                "You should check if the context already has a availablePlayerActionEntity before setting it or use context.ReplaceAvailablePlayerAction().");
        }
        var entity = CreateEntity();
        entity.AddAvailablePlayerAction(newPrimaryTargetId, newSecondaryTargetId, newMatchedElementIds);
        return entity;
    }

    /// <summary>
    /// Works in either state: with no entity it creates one through Set, otherwise it replaces the
    /// component in place.
    /// </summary>
    public void ReplaceAvailablePlayerAction(int newPrimaryTargetId, int newSecondaryTargetId, int[] newMatchedElementIds) {
        var entity = availablePlayerActionEntity;
        if (entity == null) {
            entity = SetAvailablePlayerAction(newPrimaryTargetId, newSecondaryTargetId, newMatchedElementIds);
        } else {
            entity.ReplaceAvailablePlayerAction(newPrimaryTargetId, newSecondaryTargetId, newMatchedElementIds);
        }
    }

    public void RemoveAvailablePlayerAction() {
        // Destroys the entity itself; with no action present the entity is null and this throws.
        availablePlayerActionEntity.Destroy();
    }
}
