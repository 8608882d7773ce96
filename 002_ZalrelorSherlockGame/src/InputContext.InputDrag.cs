/*
 * Keeps at most one Drag entity in the input context, holding a source position and an optional
 * target, and offers read, set, replace and remove on it.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

using Entitas;

public sealed partial class InputContext {

    public InputEntity dragEntity {
        get {
            return GetGroup(InputMatcher.Drag).GetSingleEntity();
        }
    }

    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent drag { get { return dragEntity.drag; } }
    public bool hasDrag { get { return dragEntity != null; } }

    /// <summary>
    /// newTarget is a nullable Position, so a drag can be recorded before it has a target.
    /// </summary>
    public InputEntity SetDrag(Position newSource, Position? newTarget) {
        if (hasDrag) {
            throw new EntitasException("Could not set Drag!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent!",
                "You should check if the context already has a dragEntity before setting it or use context.ReplaceDrag().");
        }
        var entity = CreateEntity();
        entity.AddDrag(newSource, newTarget);
        return entity;
    }

    public void ReplaceDrag(Position newSource, Position? newTarget) {
        var entity = dragEntity;
        if (entity == null) {
            entity = SetDrag(newSource, newTarget);
        } else {
            // Replaces the component on the existing entity, so repeated drag updates reuse one
            // entity instead of creating new ones.
            entity.ReplaceDrag(newSource, newTarget);
        }
    }

    public void RemoveDrag() {
        dragEntity.Destroy();
    }
}
