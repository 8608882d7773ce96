/*
 * Gives a view-side Entitas entity typed accessors for 24 component slots, numbered 0 through 23
 * with each number used exactly once, so callers never handle raw indices. Components that carry
 * data get a getter, a has-check and Add, Replace and Remove methods. Marker components get a
 * single bool property whose setter adds or removes the component. Every write goes through the
 * base Entity's CreateComponent, AddComponent, ReplaceComponent and RemoveComponent, which reuse
 * instances from a pool kept for each index and raise the add, replace and remove events that
 * groups and reactive systems listen to. The hard-coded numbers are the only link between a slot
 * and its component type, so each slot's members must all use the same number.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Idle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Field;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

[ExcludeFromCodeCoverage]
public sealed partial class ViewEntity : Entitas.Entity, IAnimationIntentEntity, IAnimationLockedEntity, IDestroyedEntity, IFollowerEntity, IIdEntity
{
    /// <summary>
    /// Casts whatever sits in slot 7. The base GetComponent throws when the slot is empty rather
    /// than returning null, so check hasAnimatedView first wherever presence is not guaranteed.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent animatedView { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent)GetComponent(7); } }
    public bool hasAnimatedView { get { return HasComponent(7); } }

    /// <summary>
    /// Throws if slot 7 is already filled; use ReplaceAnimatedView to overwrite. CreateComponent
    /// pops a pooled instance for this index when one exists and only builds a new one otherwise.
    /// That is why the value field is always reassigned before the component is attached: a pooled
    /// instance may still hold the last owner's view.
    /// </summary>
    public void AddAnimatedView(Zalrelor.Sherlock.Game.View.Animation.IGameplayAnimatedView newValue) {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not slot 7 is filled. If it is empty, the new component is attached and an
    /// add event fires. Otherwise a replace event fires and the old instance goes back to the
    /// index-7 pool. Example: replacing view A with view B leaves B in the slot, and A's component
    /// waits in the pool for the next CreateComponent.
    /// </summary>
    public void ReplaceAnimatedView(Zalrelor.Sherlock.Game.View.Animation.IGameplayAnimatedView newValue) {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if slot 7 is empty. Otherwise it raises the remove event and pushes the component
    /// onto the index-7 pool, where its stale value field stays until a later Create reuses the
    /// instance and overwrites the field.
    /// </summary>
    public void RemoveAnimatedView() {
        RemoveComponent(7);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 0 follows the same read rule as the other getters: an absent component means an
    /// exception, not a null result.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent animationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)GetComponent(0); } }
    public bool hasAnimationIntent { get { return HasComponent(0); } }

    /// <summary>
    /// The animation id is copied into a fresh or pooled component. A second Add while slot 0 is
    /// set throws, so repeated requests on the same entity need ReplaceAnimationIntent.
    /// </summary>
    public void AddAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId) {
        var index = 0;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent));
        component.animationId = newAnimationId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Always swaps in a different component instance, so a replace event fires even when the new
    /// id equals the current one. Anything watching slot 0 sees that as a change.
    /// </summary>
    public void ReplaceAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId) {
        var index = 0;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent));
        component.animationId = newAnimationId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no intent is present; check hasAnimationIntent first if the intent may already
    /// be cleared.
    /// </summary>
    public void RemoveAnimationIntent() {
        RemoveComponent(0);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Shared by every ViewEntity. It is attached only when the index-1 pool is empty, and once
    /// removed it is pushed into that pool like any other instance.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent animationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent();

    /// <summary>
    /// Marker flag on slot 1: true means the component is present. The getter is only a presence
    /// test, and the setter writes no fields, so presence is the whole meaning of this property.
    /// </summary>
    public bool isAnimationLocked {
        get { return HasComponent(1); }
        set {
            // Comparing against the current state turns repeated sets into no-ops. Without it,
            // setting true twice would call AddComponent on a filled slot, and setting false on an
            // empty slot would call RemoveComponent. Both calls throw.
            if (value != isAnimationLocked) {
                var index = 1;
                if (value) {
                    // A pooled instance is reused first, and the shared static one is only the
                    // fallback, so turning this flag on never allocates.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : animationLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 11, handed out only when that index's pool has nothing to pop.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.ComboElementCollectAnimationLockComponent comboElementCollectAnimationLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.ComboElementCollectAnimationLockComponent();

    /// <summary>
    /// Slot 11 flag, toggled with the same pool-then-static pattern as isAnimationLocked.
    /// </summary>
    public bool isComboElementCollectAnimationLock {
        get { return HasComponent(11); }
        set {
            // Example: with the flag off, setting true adds the component and raises one add
            // event. Setting true again changes nothing and raises no event. Setting false then
            // removes it and pools the instance.
            if (value != isComboElementCollectAnimationLock) {
                var index = 11;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboElementCollectAnimationLockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 2, used only when the index-2 pool is empty.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent destroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent();

    /// <summary>
    /// Slot 2 flag. Setting it in either direction only adds or removes a marker component. Neither
    /// direction calls Destroy on the entity, which stays in its context until other code acts on
    /// the flag.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(2); }
        set {
            // Same guard as the other flags: assigning the current value returns without raising
            // any event.
            if (value != isDestroyed) {
                var index = 2;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 17.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Idle.FieldViewActiveComponent fieldViewActiveComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Idle.FieldViewActiveComponent();

    /// <summary>
    /// Slot 17 flag. Setting it false removes the component at once, so any group that matches on
    /// it drops this entity right then, not at the end of a frame.
    /// </summary>
    public bool isFieldViewActive {
        get { return HasComponent(17); }
        set {
            if (value != isFieldViewActive) {
                var index = 17;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fieldViewActiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 3, shared across all entities of this class.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowerComponent followerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowerComponent();

    /// <summary>
    /// Slot 3 flag, using the same choice as every other flag here: a pooled instance if one
    /// exists, otherwise the static one.
    /// </summary>
    public bool isFollower {
        get { return HasComponent(3); }
        set {
            if (value != isFollower) {
                var index = 3;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : followerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 10 holds only an int id, not a reference to the element it names.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent gameElement { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent)GetComponent(10); } }
    public bool hasGameElement { get { return HasComponent(10); } }

    /// <summary>
    /// Throws on a filled slot 10. The id is written before AddComponent because the add event
    /// fires inside that call, so listeners already see the new id.
    /// </summary>
    public void AddGameElement(int newGameElementId) {
        var index = 10;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent));
        component.gameElementId = newGameElementId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceGameElement(5) on an entity holding id 3 leaves 5 in slot 10 and pools the
    /// component that held 3. On an entity without slot 10, it simply adds 5 and raises an add
    /// event.
    /// </summary>
    public void ReplaceGameElement(int newGameElementId) {
        var index = 10;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent));
        component.gameElementId = newGameElementId;
        ReplaceComponent(index, component);
    }

    public void RemoveGameElement() {
        RemoveComponent(10);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 12 returns the component wrapper; the element view itself is its view field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent gameElementView { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent)GetComponent(12); } }
    public bool hasGameElementView { get { return HasComponent(12); } }

    /// <summary>
    /// The view reference is stored as given. Nothing here checks it for null, so a null view only
    /// shows up when a reader dereferences it.
    /// </summary>
    public void AddGameElementView(Zalrelor.Sherlock.Game.Component.Gameplay.Elements.IGameElementView newView) {
        var index = 12;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent));
        component.view = newView;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping views pools the old component, and that pooled component keeps its reference to the
    /// previous view until CreateComponent hands it out again.
    /// </summary>
    public void ReplaceGameElementView(Zalrelor.Sherlock.Game.Component.Gameplay.Elements.IGameElementView newView) {
        var index = 12;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent));
        component.view = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveGameElementView() {
        RemoveComponent(12);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 13.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewCreationLockedComponent gameElementViewCreationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewCreationLockedComponent();

    /// <summary>
    /// Slot 13 flag. It is toggled through the same guard, so setting true on an entity that
    /// already has it is harmless.
    /// </summary>
    public bool isGameElementViewCreationLocked {
        get { return HasComponent(13); }
        set {
            if (value != isGameElementViewCreationLocked) {
                var index = 13;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : gameElementViewCreationLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 14 carries a single string state, read back through the component's state field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent gameElementViewState { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent)GetComponent(14); } }
    public bool hasGameElementViewState { get { return HasComponent(14); } }

    /// <summary>
    /// The string is stored as passed, with no check for null or empty.
    /// </summary>
    public void AddGameElementViewState(string newState) {
        var index = 14;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent));
        component.state = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Always raises a replace event, even when newState equals the current string, because a fresh
    /// or pooled component is swapped in each time.
    /// </summary>
    public void ReplaceGameElementViewState(string newState) {
        var index = 14;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent));
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveGameElementViewState() {
        RemoveComponent(14);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 15.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateGenerateIntentComponent gameElementViewStateGenerateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateGenerateIntentComponent();

    /// <summary>
    /// Slot 15 flag. Like the other flags, setting false on a flag that is already cleared returns
    /// without calling RemoveComponent.
    /// </summary>
    public bool isGameElementViewStateGenerateIntent {
        get { return HasComponent(15); }
        set {
            if (value != isGameElementViewStateGenerateIntent) {
                var index = 15;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : gameElementViewStateGenerateIntentComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 21 getter; read hasGameplaySoundEffect first, since an empty slot throws.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent gameplaySoundEffect { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent)GetComponent(21); } }
    public bool hasGameplaySoundEffect { get { return HasComponent(21); } }

    /// <summary>
    /// Stores the sound object in slot 21. Calling Add on an entity that already has one throws, so
    /// swap sounds with ReplaceGameplaySoundEffect.
    /// </summary>
    public void AddGameplaySoundEffect(Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound.IGameplaySoundEffect newSound) {
        var index = 21;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent));
        component.sound = newSound;
        AddComponent(index, component);
    }

    public void ReplaceGameplaySoundEffect(Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound.IGameplaySoundEffect newSound) {
        var index = 21;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent));
        component.sound = newSound;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if slot 21 is empty. The removed component returns to the pool still referencing the
    /// old sound.
    /// </summary>
    public void RemoveGameplaySoundEffect() {
        RemoveComponent(21);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 8.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Field.HideFieldViewComponent hideFieldViewComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Field.HideFieldViewComponent();

    /// <summary>
    /// Slot 8 flag, with the same add-or-remove toggle and no-op guard as the others.
    /// </summary>
    public bool isHideFieldView {
        get { return HasComponent(8); }
        set {
            if (value != isHideFieldView) {
                var index = 8;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hideFieldViewComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 5 holds a plain int id.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent id { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)GetComponent(5); } }
    public bool hasId { get { return HasComponent(5); } }

    /// <summary>
    /// Nothing here checks the value for uniqueness, so two entities can carry the same id unless
    /// other code prevents it.
    /// </summary>
    public void AddId(int newValue) {
        var index = 5;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceId(8) after AddId(4) leaves 8 in slot 5 and raises a replace event that
    /// carries both the component with 4 and the one with 8.
    /// </summary>
    public void ReplaceId(int newValue) {
        var index = 5;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveId() {
        RemoveComponent(5);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 9 holds the window task object in the component's value field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent levelCompleteView { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent)GetComponent(9); } }
    public bool hasLevelCompleteView { get { return HasComponent(9); } }

    /// <summary>
    /// Stores the task object as given. This method does not start, await or run it.
    /// </summary>
    public void AddLevelCompleteView(Zalrelor.Sherlock.Game.Controller.Gameplay.UI.IShowLevelCompleteWindowTask newValue) {
        var index = 9;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing pools the previous component with its task reference still inside it.
    /// </summary>
    public void ReplaceLevelCompleteView(Zalrelor.Sherlock.Game.Controller.Gameplay.UI.IShowLevelCompleteWindowTask newValue) {
        var index = 9;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelCompleteView() {
        RemoveComponent(9);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 22 holds two fields, the effect and a limit, read together from one component.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent playSoundEffect { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent)GetComponent(22); } }
    public bool hasPlaySoundEffect { get { return HasComponent(22); } }

    /// <summary>
    /// Both fields are written before AddComponent for two reasons: a pooled instance may still
    /// hold the effect and limit from its last use, and listeners see the component as soon as it
    /// is attached. The limit is stored as given, and zero or negative values are not rejected
    /// here.
    /// </summary>
    public void AddPlaySoundEffect(Zalrelor.Sherlock.Game.Controller.Audio.SoundEffect newEffect, int newRunAtSameTimeLimit) {
        var index = 22;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent));
        component.effect = newEffect;
        component.runAtSameTimeLimit = newRunAtSameTimeLimit;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplacePlaySoundEffect(e, 2) on an entity holding (e, 1) swaps in a component with
    /// limit 2 and pools the one holding 1.
    /// </summary>
    public void ReplacePlaySoundEffect(Zalrelor.Sherlock.Game.Controller.Audio.SoundEffect newEffect, int newRunAtSameTimeLimit) {
        var index = 22;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent));
        component.effect = newEffect;
        component.runAtSameTimeLimit = newRunAtSameTimeLimit;
        ReplaceComponent(index, component);
    }

    public void RemovePlaySoundEffect() {
        RemoveComponent(22);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 4.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.RemoveViewLockedComponent removeViewLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.RemoveViewLockedComponent();

    /// <summary>
    /// Slot 4 flag, toggled through the same guarded pool-then-static setter.
    /// </summary>
    public bool isRemoveViewLocked {
        get { return HasComponent(4); }
        set {
            if (value != isRemoveViewLocked) {
                var index = 4;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : removeViewLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Fallback instance for slot 16.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.UpdateGameElementViewStateIntentComponent updateGameElementViewStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.UpdateGameElementViewStateIntentComponent();

    /// <summary>
    /// Slot 16 flag. As with every flag here, only the transition between off and on raises an
    /// event.
    /// </summary>
    public bool isUpdateGameElementViewStateIntent {
        get { return HasComponent(16); }
        set {
            if (value != isUpdateGameElementViewStateIntent) {
                var index = 16;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : updateGameElementViewStateIntentComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 6 returns the component wrapper; the stored object is in its gameObject field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent view { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent)GetComponent(6); } }
    public bool hasView { get { return HasComponent(6); } }

    /// <summary>
    /// Stores the object reference as given, with no null check.
    /// </summary>
    public void AddView(Zalrelor.Sherlock.Game.Component.IGameObject newGameObject) {
        var index = 6;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent));
        component.gameObject = newGameObject;
        AddComponent(index, component);
    }

    public void ReplaceView(Zalrelor.Sherlock.Game.Component.IGameObject newGameObject) {
        var index = 6;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent));
        component.gameObject = newGameObject;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Only detaches the component from slot 6; this method does nothing to the object that
    /// component referenced.
    /// </summary>
    public void RemoveView() {
        RemoveComponent(6);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 18 holds a Vector2 in the component's cellOffset field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent viewOffset { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent)GetComponent(18); } }
    public bool hasViewOffset { get { return HasComponent(18); } }

    /// <summary>
    /// Vector2 is a struct, so the component keeps its own copy. Later changes to the caller's
    /// variable do not reach slot 18.
    /// </summary>
    public void AddViewOffset(UnityEngine.Vector2 newCellOffset) {
        var index = 18;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent));
        component.cellOffset = newCellOffset;
        AddComponent(index, component);
    }

    public void ReplaceViewOffset(UnityEngine.Vector2 newCellOffset) {
        var index = 18;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent));
        component.cellOffset = newCellOffset;
        ReplaceComponent(index, component);
    }

    public void RemoveViewOffset() {
        RemoveComponent(18);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 19 holds a Vector3 in the component's position field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent viewPosition { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent)GetComponent(19); } }
    public bool hasViewPosition { get { return HasComponent(19); } }

    /// <summary>
    /// The Vector3 is copied by value into a fresh or pooled component. There is no range or bounds
    /// check.
    /// </summary>
    public void AddViewPosition(UnityEngine.Vector3 newPosition) {
        var index = 19;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceViewPosition(new Vector3(1, 2, 0)) on an entity at (0, 0, 0) leaves (1, 2,
    /// 0) in slot 19 and pools the component holding the origin.
    /// </summary>
    public void ReplaceViewPosition(UnityEngine.Vector3 newPosition) {
        var index = 19;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveViewPosition() {
        RemoveComponent(19);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 20 holds a Vector3 in the component's rotation field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent viewRotation { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent)GetComponent(20); } }
    public bool hasViewRotation { get { return HasComponent(20); } }

    /// <summary>
    /// Stores the vector as given, with no normalisation or wrapping of its components.
    /// </summary>
    public void AddViewRotation(UnityEngine.Vector3 newRotation) {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent));
        component.rotation = newRotation;
        AddComponent(index, component);
    }

    public void ReplaceViewRotation(UnityEngine.Vector3 newRotation) {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent));
        component.rotation = newRotation;
        ReplaceComponent(index, component);
    }

    public void RemoveViewRotation() {
        RemoveComponent(20);
    }
}

public sealed partial class ViewEntity
{
    /// <summary>
    /// Slot 23 holds two fields, a layer name and an order, read together from one component.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent viewSortingGroup { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent)GetComponent(23); } }
    public bool hasViewSortingGroup { get { return HasComponent(23); } }

    /// <summary>
    /// Both the layer name and the order are written before attaching. The name is not checked
    /// against any layer list here.
    /// </summary>
    public void AddViewSortingGroup(string newSortingLayer, int newSortingOrder) {
        var index = 23;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent));
        component.sortingLayer = newSortingLayer;
        component.sortingOrder = newSortingOrder;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceViewSortingGroup(layer, 5) after AddViewSortingGroup(layer, 2) leaves order
    /// 5 in slot 23 and pools the component holding 2.
    /// </summary>
    public void ReplaceViewSortingGroup(string newSortingLayer, int newSortingOrder) {
        var index = 23;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent));
        component.sortingLayer = newSortingLayer;
        component.sortingOrder = newSortingOrder;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if slot 23 is empty; otherwise it raises the remove event and pools the component.
    /// </summary>
    public void RemoveViewSortingGroup() {
        RemoveComponent(23);
    }
}
