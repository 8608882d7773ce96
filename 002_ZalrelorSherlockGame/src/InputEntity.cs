/*
 * Gives the Input context's entity typed access to its nine components, each addressed by a fixed
 * integer index into the entity's component array. Flag components (destroyed, unavailable action,
 * invalid booster target touch, outside touch) are exposed as boolean properties that add or
 * remove a data-less component. Data components (booster touch, drag, touch, swap input, touch
 * field) get a getter, a has-check and Add/Replace/Remove methods that fill a pooled component
 * instance before attaching it. All members delegate storage, pooling and change notification to
 * the Entitas.Entity base class, so the hard-coded indices must stay in step with the component
 * lookup order.
 */
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The Input context's entity: for each component of InputComponentsLookup, at its index, the
/// component property with has/Add/Replace/Remove, or an is-property for a flag component.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class InputEntity : Entitas.Entity, IDestroyedEntity
{
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Shared fallback instance for the flag; the component carries no data, so one object can
    /// stand in whenever the pool for index 0 is empty.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent destroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent();

    /// <summary>
    /// Satisfies IDestroyedEntity; reading it only tests whether index 0 is occupied, and writing
    /// true or false attaches or detaches the flag component.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(0); }
        set {
            // Skipping the call when the value is unchanged avoids adding a component the entity
            // already has or removing one it lacks, both of which Entitas rejects with an
            // exception.
            if (value != isDestroyed) {
                var index = 0;
                if (value) {
                    // A previously removed instance is reused from the per-index pool before
                    // falling back to the static shared one, so toggling the flag does not
                    // allocate.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    // Removing hands the instance back to the pool for index 0, where the next set
                    // to true can pop it.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Same flag pattern as isDestroyed, at index 1; the guard, the pool pop and the shared
    /// fallback all behave identically.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Action.UnavailableActionComponent unavailableActionComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Action.UnavailableActionComponent();

    public bool isUnavailableAction {
        get { return HasComponent(1); }
        set {
            if (value != isUnavailableAction) {
                var index = 1;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : unavailableActionComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Casts the component stored at index 2; Entitas throws if it is absent, so callers should
    /// test hasBoosterTouch first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent boosterTouch { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent)GetComponent(2); } }
    public bool hasBoosterTouch { get { return HasComponent(2); } }

    public void AddBoosterTouch(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 2;
        // CreateComponent may return a recycled instance from the pool, so position must be
        // assigned every time or a stale value from an earlier entity would survive.
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Unlike Add, ReplaceComponent also works when the entity has no booster touch yet, attaching
    /// it instead of failing, and it raises a replace event rather than an add when one exists.
    /// </summary>
    public void ReplaceBoosterTouch(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 2;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster.BoosterTouchComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveBoosterTouch() {
        RemoveComponent(2);
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Reads index 3; throws when the entity has no drag, so guard with hasDrag.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent drag { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent)GetComponent(3); } }
    public bool hasDrag { get { return HasComponent(3); } }

    /// <summary>
    /// The target is nullable, so a drag can be recorded with a source position but no target
    /// position.
    /// </summary>
    public void AddDrag(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newSource, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position? newTarget) {
        var index = 3;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent));
        component.source = newSource;
        // Assigned even when null so that a pooled instance does not keep a target left over from
        // its previous use.
        component.target = newTarget;
        AddComponent(index, component);
    }

    /// <summary>
    /// Overwrites both fields together; to change only the target, pass the current drag.source
    /// back in.
    /// </summary>
    public void ReplaceDrag(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newSource, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position? newTarget) {
        var index = 3;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.DragComponent));
        component.source = newSource;
        component.target = newTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveDrag() {
        RemoveComponent(3);
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Shared data-less instance for the index 4 flag, used only when the pool has nothing to pop.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.InvalidBoosterTargetTouchComponent invalidBoosterTargetTouchComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.InvalidBoosterTargetTouchComponent();

    /// <summary>
    /// Flag at index 4; setting the current value again does nothing, so repeated sets are
    /// harmless.
    /// </summary>
    public bool isInvalidBoosterTargetTouch {
        get { return HasComponent(4); }
        set {
            if (value != isInvalidBoosterTargetTouch) {
                var index = 4;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : invalidBoosterTargetTouchComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class InputEntity
{
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.OutsideTouchComponent outsideTouchComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.OutsideTouchComponent();

    /// <summary>
    /// Flag at index 5, built the same way as the other flags: pooled instance first, shared static
    /// instance otherwise.
    /// </summary>
    public bool isOutsideTouch {
        get { return HasComponent(5); }
        set {
            if (value != isOutsideTouch) {
                var index = 5;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : outsideTouchComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Index 6 holds a single position; access it only after checking hasTouch.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent touch { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent)GetComponent(6); } }
    public bool hasTouch { get { return HasComponent(6); } }

    /// <summary>
    /// Fails if the entity already has a touch; use ReplaceTouch to update an existing one.
    /// </summary>
    public void AddTouch(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 6;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceTouch(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 6;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch.TouchComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveTouch() {
        RemoveComponent(6);
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Index 7 pairs a source and a target position, both non-nullable, unlike the drag component's
    /// optional target.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent swapInput { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent)GetComponent(7); } }
    public bool hasSwapInput { get { return HasComponent(7); } }

    /// <summary>
    /// Both positions are required up front, so a swap input is never stored half-filled.
    /// </summary>
    public void AddSwapInput(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newSourcePosition, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newTargetPosition) {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent));
        component.sourcePosition = newSourcePosition;
        component.targetPosition = newTargetPosition;
        AddComponent(index, component);
    }

    public void ReplaceSwapInput(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newSourcePosition, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newTargetPosition) {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap.SwapInputComponent));
        component.sourcePosition = newSourcePosition;
        component.targetPosition = newTargetPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveSwapInput() {
        RemoveComponent(7);
    }
}

public sealed partial class InputEntity
{
    /// <summary>
    /// Index 8 is the last index this entity uses; any component added to the lookup must take an
    /// index not already used here.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent touchField { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent)GetComponent(8); } }
    public bool hasTouchField { get { return HasComponent(8); } }

    /// <summary>
    /// Offset and size are Unity Vector2 values and are stored as given, with no check that the
    /// size is positive.
    /// </summary>
    public void AddTouchField(UnityEngine.Vector2 newOffset, UnityEngine.Vector2 newSize) {
        var index = 8;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent));
        component.offset = newOffset;
        component.size = newSize;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces both offset and size in one call; a pooled instance gets both fields overwritten
    /// before it is attached.
    /// </summary>
    public void ReplaceTouchField(UnityEngine.Vector2 newOffset, UnityEngine.Vector2 newSize) {
        var index = 8;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField.TouchFieldComponent));
        component.offset = newOffset;
        component.size = newSize;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Returns the touch field instance to the index 8 pool, from which a later Add or Replace can
    /// draw it again.
    /// </summary>
    public void RemoveTouchField() {
        RemoveComponent(8);
    }
}
