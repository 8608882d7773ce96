/*
 * Gives GameEntity, an Entitas entity, a typed accessor set for each Game-context component, each
 * tied to a fixed integer index. A component with data gets a getter that casts
 * GetComponent(index), a has-check, and Add and Replace methods that fill a component taken from
 * CreateComponent before handing it to AddComponent or ReplaceComponent, plus Remove. A component
 * without fields gets an is-property instead: setting it true adds a pooled instance, or a shared
 * static one when the pool for that index is empty, and setting it false removes it. Every
 * accessor reaches its component by the number alone, so the numbers must stay in step with the
 * context's component table.
 */
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The Game context's entity: for each component of GameComponentsLookup, at its index, the
/// component property with has/Add/Replace/Remove, or an is-property for a flag component.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class GameEntity : Entitas.Entity, IComboEntity, IColorEntity, IDisableAppearAnimationEntity, IAnimationIntentEntity, IAnimationLinkEntity, IAnimationLockedEntity, IExplosiveWaveBlockEntity, IBombComboEntity, IDynamiteComboEntity, ILineComboEntity, IRainbowComboEntity, IDestroyedEntity, IDestroyLockedEntity, IFollowerEntity, ITargetEntity, IIdEntity
{
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Casts whatever sits at index 0; in Entitas, GetComponent on an index the entity lacks
    /// throws, so read generated only after hasGenerated is true.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent generated { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent)GetComponent(0); } }
    public bool hasGenerated { get { return HasComponent(0); } }

    /// <summary>
    /// CreateComponent pops a pooled instance for index 0 when one exists, so the old entityId may
    /// still be in it until the next line sets it; AddComponent then throws if index 0 is already
    /// filled.
    /// </summary>
    public void AddGenerated(int newEntityId) {
        var index = 0;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent));
        component.entityId = newEntityId;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceComponent adds when index 0 is empty and otherwise swaps the new component in and
    /// sends the old one to the pool, so ReplaceGenerated(7) works whether or not AddGenerated ran
    /// first.
    /// </summary>
    public void ReplaceGenerated(int newEntityId) {
        var index = 0;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change.GeneratedComponent));
        component.entityId = newEntityId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// In Entitas, removing a component the entity doesn't have throws, so guard with hasGenerated
    /// when unsure.
    /// </summary>
    public void RemoveGenerated() {
        RemoveComponent(0);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// color hands back the component object itself, so writing color.value directly changes the
    /// stored ElementColor without the replace event that ReplaceColor raises, and groups or
    /// reactive systems watching index 1 won't notice it.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent color { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)GetComponent(1); } }
    public bool hasColor { get { return HasComponent(1); } }

    /// <summary>
    /// AddColor and ReplaceColor differ only in the final call: Add needs index 1 empty, Replace
    /// accepts either state.
    /// </summary>
    public void AddColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue) {
        var index = 1;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue) {
        var index = 1;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveColor() {
        RemoveComponent(1);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// One static instance serves every entity whenever the index 2 pool is empty; a flag component
    /// carries no fields, so sharing one object keeps no per-entity state.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation.DisableAppearAnimationComponent disableAppearAnimationComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation.DisableAppearAnimationComponent();

    public bool isDisableAppearAnimation {
        get { return HasComponent(2); }
        set {
            // Comparing with the current state first makes repeated sets harmless: without it,
            // true on an entity that already has index 2 would reach AddComponent and throw, and
            // false on one without it would reach RemoveComponent and throw.
            if (value != isDisableAppearAnimation) {
                var index = 2;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is preferred over the static one; RemoveComponent pushes
                    // the removed instance back into this pool, so the static object can itself
                    // come back through Pop later.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : disableAppearAnimationComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Same flag pattern at index 3: setting isFieldFallLock true twice adds once, and setting it
    /// false on an entity without the flag does nothing.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.FieldFallLockComponent fieldFallLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.FieldFallLockComponent();

    public bool isFieldFallLock {
        get { return HasComponent(3); }
        set {
            if (value != isFieldFallLock) {
                // The literal 3 here and in the getter must change together; a mismatch would make
                // the getter test one slot while the setter fills another.
                var index = 3;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fieldFallLockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// The @ only lets field serve as the identifier; the property is named field and returns the
    /// FieldComponent at index 4.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent @field { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent)GetComponent(4); } }
    public bool hasField { get { return HasComponent(4); } }

    /// <summary>
    /// AddField(8, 9) sets width 8 and height 9 on the component before AddComponent, so anything
    /// notified of the add already sees both values.
    /// </summary>
    public void AddField(int newWidth, int newHeight) {
        var index = 4;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent));
        component.width = newWidth;
        component.height = newHeight;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both dimensions are always replaced together; to change only the height, pass the current
    /// field.width back in.
    /// </summary>
    public void ReplaceField(int newWidth, int newHeight) {
        var index = 4;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldComponent));
        component.width = newWidth;
        component.height = newHeight;
        ReplaceComponent(index, component);
    }

    public void RemoveField() {
        RemoveComponent(4);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 5; the shared static instance is created once, when GameEntity's static fields
    /// are initialised.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldElementComponent fieldElementComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.FieldElementComponent();

    public bool isFieldElement {
        get { return HasComponent(5); }
        set {
            // A true-to-false change calls RemoveComponent, which pushes the instance into the
            // index 5 pool, so the next entity set true pops it back.
            if (value != isFieldElement) {
                var index = 5;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fieldElementComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 6; the getter only checks whether slot 6 holds a component and never reads the
    /// component object.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameDataComponent gameDataComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameDataComponent();

    public bool isGameData {
        get { return HasComponent(6); }
        set {
            // Setting isGameData = false on an entity that never had it is a no-op because this
            // guard sees no change.
            if (value != isGameData) {
                var index = 6;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : gameDataComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 7, added and removed only through the is-property; there is no Replace, so a
    /// flag change is always an add or a remove event.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.BonusMoveActivationIntentComponent bonusMoveActivationIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.BonusMoveActivationIntentComponent();

    public bool isBonusMoveActivationIntent {
        get { return HasComponent(7); }
        set {
            if (value != isBonusMoveActivationIntent) {
                var index = 7;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bonusMoveActivationIntentComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 8, independent of the index 7 flag: setting one doesn't touch the other.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.BonusMoveComboCreationLockedComponent bonusMoveComboCreationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.BonusMoveComboCreationLockedComponent();

    public bool isBonusMoveComboCreationLocked {
        get { return HasComponent(8); }
        set {
            // Each real change fires one add or remove, while repeats are filtered here, so
            // collectors watching index 8 see one event per change.
            if (value != isBonusMoveComboCreationLocked) {
                var index = 8;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bonusMoveComboCreationLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 9; as with the other flags, any entity may hold the same shared object at this
    /// slot.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.ReplacedComponent replacedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.ReplacedComponent();

    public bool isReplaced {
        get { return HasComponent(9); }
        set {
            if (value != isReplaced) {
                var index = 9;
                // true pops from the index 9 pool first, falling back to the static
                // replacedComponent when the pool is empty.
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : replacedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 10, set and cleared through isSpendBonusMoveLocked alone.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.SpendBonusMoveLockedComponent spendBonusMoveLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate.SpendBonusMoveLockedComponent();

    public bool isSpendBonusMoveLocked {
        get { return HasComponent(10); }
        set {
            if (value != isSpendBonusMoveLocked) {
                var index = 10;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spendBonusMoveLockedComponent;

                    AddComponent(index, component);
                } else {
                    // Removing pushes the instance into the index 10 pool, so the pool grows with
                    // each removal that isn't later popped.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component object at index 11; its animationId is read through it, and the getter
    /// throws in Entitas when hasAnimationIntent is false.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent animationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)GetComponent(11); } }
    public bool hasAnimationIntent { get { return HasComponent(11); } }

    /// <summary>
    /// A pooled component may still hold the previous owner's animationId until this assignment
    /// overwrites it.
    /// </summary>
    public void AddAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId) {
        var index = 11;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent));
        component.animationId = newAnimationId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same AnimationId still swaps in a new component and raises the replace
    /// event; nothing here compares old and new values.
    /// </summary>
    public void ReplaceAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId) {
        var index = 11;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent));
        component.animationId = newAnimationId;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimationIntent() {
        RemoveComponent(11);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Data component at index 12 holding an int entity id; the getter throws in Entitas when
    /// hasAnimationLink is false.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent animationLink { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)GetComponent(12); } }
    public bool hasAnimationLink { get { return HasComponent(12); } }

    /// <summary>
    /// AddAnimationLink(42) stores 42 as animationEntityId; it is just an int, so nothing here
    /// checks that an entity with that id exists.
    /// </summary>
    public void AddAnimationLink(int newAnimationEntityId) {
        var index = 12;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent));
        component.animationEntityId = newAnimationEntityId;
        AddComponent(index, component);
    }

    public void ReplaceAnimationLink(int newAnimationEntityId) {
        var index = 12;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent));
        component.animationEntityId = newAnimationEntityId;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimationLink() {
        RemoveComponent(12);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 13; the static instance is used only while the index 13 pool is empty.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent animationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent();

    public bool isAnimationLocked {
        get { return HasComponent(13); }
        set {
            // Toggling true then false then true adds, removes, and adds again, with the second
            // add popping the instance the removal pooled.
            if (value != isAnimationLocked) {
                var index = 13;
                if (value) {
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

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 14, an ordinary presence marker with no data.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block.ExplosiveWaveBlockComponent explosiveWaveBlockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block.ExplosiveWaveBlockComponent();

    public bool isExplosiveWaveBlock {
        get { return HasComponent(14); }
        set {
            // Repeated true sets are absorbed here, so callers can set isExplosiveWaveBlock
            // without reading it first.
            if (value != isExplosiveWaveBlock) {
                var index = 14;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : explosiveWaveBlockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 15; only presence at this slot matters, as the component holds nothing.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterExplosiveComponent applyBoosterExplosiveComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterExplosiveComponent();

    public bool isApplyBoosterExplosive {
        get { return HasComponent(15); }
        set {
            // Without this guard a second true would call AddComponent on a filled slot and throw.
            if (value != isApplyBoosterExplosive) {
                var index = 15;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : applyBoosterExplosiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 16, separate from the index 15 flag; both can be set on one entity.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterHammerComponent applyBoosterHammerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterHammerComponent();

    public bool isApplyBoosterHammer {
        get { return HasComponent(16); }
        set {
            // The setter is a full add or remove, so each change raises the matching entity event.
            if (value != isApplyBoosterHammer) {
                var index = 16;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : applyBoosterHammerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 17; the getter only tests the slot.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterLockedComponent applyBoosterLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.ApplyBoosterLockedComponent();

    public bool isApplyBoosterLocked {
        get { return HasComponent(17); }
        set {
            if (value != isApplyBoosterLocked) {
                var index = 17;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : applyBoosterLockedComponent;

                    AddComponent(index, component);
                } else {
                    // Only reached when the flag is present, so RemoveComponent cannot throw for a
                    // missing component here.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 18, with the usual shared-instance fallback.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.SpendBoosterComponent spendBoosterComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster.SpendBoosterComponent();

    public bool isSpendBooster {
        get { return HasComponent(18); }
        set {
            if (value != isSpendBooster) {
                var index = 18;
                if (value) {
                    // Pop empties the pool by one; once the index 18 pool is drained, every later
                    // add takes the static instance.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spendBoosterComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 19, set through isFallen.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Changed.FallenComponent fallenComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Changed.FallenComponent();

    public bool isFallen {
        get { return HasComponent(19); }
        set {
            // Setting isFallen false on an entity that never fell is a no-op thanks to this
            // comparison.
            if (value != isFallen) {
                var index = 19;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallenComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 20 with targetPosition and throughTheEdge; throws in Entitas
    /// when hasChangePositionIntent is false.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent changePositionIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent)GetComponent(20); } }
    public bool hasChangePositionIntent { get { return HasComponent(20); } }

    /// <summary>
    /// Both fields are written before AddComponent, so observers never see a component with only
    /// one of them set.
    /// </summary>
    public void AddChangePositionIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newTargetPosition, bool newThroughTheEdge) {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent));
        component.targetPosition = newTargetPosition;
        component.throughTheEdge = newThroughTheEdge;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace rewrites both fields; to change only throughTheEdge, pass the current targetPosition
    /// back in.
    /// </summary>
    public void ReplaceChangePositionIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newTargetPosition, bool newThroughTheEdge) {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition.ChangePositionIntentComponent));
        component.targetPosition = newTargetPosition;
        component.throughTheEdge = newThroughTheEdge;
        ReplaceComponent(index, component);
    }

    public void RemoveChangePositionIntent() {
        RemoveComponent(20);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 21, set through isCollected.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect.CollectedComponent collectedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect.CollectedComponent();

    public bool isCollected {
        get { return HasComponent(21); }
        set {
            // The flag is either at index 21 or not; setting it true again adds nothing and raises
            // no event.
            if (value != isCollected) {
                var index = 21;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : collectedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 22, with no data beyond its presence.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect.ReachBottomCollectComponent reachBottomCollectComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect.ReachBottomCollectComponent();

    public bool isReachBottomCollect {
        get { return HasComponent(22); }
        set {
            if (value != isReachBottomCollect) {
                var index = 22;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : reachBottomCollectComponent;

                    // Adds the popped or static instance; the add event fires from inside
                    // AddComponent.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 23, independent of every other lock flag on the entity.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ActivationLockedComponent activationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ActivationLockedComponent();

    public bool isActivationLocked {
        get { return HasComponent(23); }
        set {
            // A change in either direction goes through AddComponent or RemoveComponent, so groups
            // filtering on index 23 update at once.
            if (value != isActivationLocked) {
                var index = 23;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : activationLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 24; the entity can hold it together with the other combo flags and the
    /// lineCombo data component.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.BombComboComponent bombComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.BombComboComponent();

    public bool isBombCombo {
        get { return HasComponent(24); }
        set {
            // Repeated true sets don't stack; there is at most one component at index 24.
            if (value != isBombCombo) {
                var index = 24;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bombComboComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 25 holding an ElementColor, separate from the color component
    /// at index 1.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent comboActivateColor { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent)GetComponent(25); } }
    public bool hasComboActivateColor { get { return HasComponent(25); } }

    /// <summary>
    /// AddComboActivateColor leaves index 1 untouched; the two colors are stored and changed
    /// independently.
    /// </summary>
    public void AddComboActivateColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newColor) {
        var index = 25;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent));
        component.color = newColor;
        AddComponent(index, component);
    }

    public void ReplaceComboActivateColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newColor) {
        var index = 25;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateColorComponent));
        component.color = newColor;
        ReplaceComponent(index, component);
    }

    public void RemoveComboActivateColor() {
        RemoveComponent(25);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 26, separate from the data component at index 25; either can exist without the
    /// other.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateComponent comboActivateComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboActivateComponent();

    public bool isComboActivate {
        get { return HasComponent(26); }
        set {
            // The comparison uses HasComponent(26) through the getter, so the setter's decision
            // rests on the slot alone.
            if (value != isComboActivate) {
                var index = 26;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboActivateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 27; its elementIds is the array passed in, not a copy.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent comboMatchCollectAnimationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent)GetComponent(27); } }
    public bool hasComboMatchCollectAnimationIntent { get { return HasComponent(27); } }

    /// <summary>
    /// The array is stored by reference, so changing the caller's int[] afterwards changes what the
    /// component holds without any replace event.
    /// </summary>
    public void AddComboMatchCollectAnimationIntent(int[] newElementIds) {
        var index = 27;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent));
        component.elementIds = newElementIds;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a new array swaps in a new component and fires the replace event; editing the
    /// old array in place does neither.
    /// </summary>
    public void ReplaceComboMatchCollectAnimationIntent(int[] newElementIds) {
        var index = 27;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboMatchCollectAnimationIntentComponent));
        component.elementIds = newElementIds;
        ReplaceComponent(index, component);
    }

    public void RemoveComboMatchCollectAnimationIntent() {
        RemoveComponent(27);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 28; the static instance is shared by every entity that takes it.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboSwapActivatableComponent comboSwapActivatableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboSwapActivatableComponent();

    public bool isComboSwapActivatable {
        get { return HasComponent(28); }
        set {
            // Setting true twice adds once; setting false twice removes once.
            if (value != isComboSwapActivatable) {
                var index = 28;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboSwapActivatableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 29, distinct from index 28 despite the similar name.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboSwapWithColorActivatableComponent comboSwapWithColorActivatableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboSwapWithColorActivatableComponent();

    public bool isComboSwapWithColorActivatable {
        get { return HasComponent(29); }
        set {
            if (value != isComboSwapWithColorActivatable) {
                var index = 29;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboSwapWithColorActivatableComponent;

                    // Adds the chosen instance at slot 29, raising the add event for groups that
                    // match it.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 30, the third activatable marker, held independently of 28 and 29.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboTouchActivatableComponent comboTouchActivatableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboTouchActivatableComponent();

    public bool isComboTouchActivatable {
        get { return HasComponent(30); }
        set {
            if (value != isComboTouchActivatable) {
                var index = 30;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboTouchActivatableComponent;

                    AddComponent(index, component);
                } else {
                    // Removal returns the instance to the index 30 pool for the next true.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 31, a data-free marker like the index 24 flag.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.DynamiteComboComponent dynamiteComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.DynamiteComboComponent();

    public bool isDynamiteCombo {
        get { return HasComponent(31); }
        set {
            // The guard makes isDynamiteCombo = false safe to call on any entity, flagged or not.
            if (value != isDynamiteCombo) {
                var index = 31;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : dynamiteComboComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 32 with effectAxis; unlike the flags at 24, 31 and 33 this
    /// one stores data.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent lineCombo { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)GetComponent(32); } }
    public bool hasLineCombo { get { return HasComponent(32); } }

    /// <summary>
    /// AddLineCombo sets effectAxis on a pooled or new component before adding, overwriting
    /// whatever axis a pooled one kept.
    /// </summary>
    public void AddLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis) {
        var index = 32;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent));
        component.effectAxis = newEffectAxis;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the axis of an existing line combo needs ReplaceLineCombo; AddLineCombo would throw
    /// on the filled slot.
    /// </summary>
    public void ReplaceLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis) {
        var index = 32;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent));
        component.effectAxis = newEffectAxis;
        ReplaceComponent(index, component);
    }

    public void RemoveLineCombo() {
        RemoveComponent(32);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 33, the same shape as the index 24 and 31 flags.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.RainbowComboComponent rainbowComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.RainbowComboComponent();

    public bool isRainbowCombo {
        get { return HasComponent(33); }
        set {
            // Only a real change reaches AddComponent or RemoveComponent.
            if (value != isRainbowCombo) {
                var index = 33;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : rainbowComboComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 34, set through isSameSwapActivatable.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.SameSwapActivatableComponent sameSwapActivatableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.SameSwapActivatableComponent();

    public bool isSameSwapActivatable {
        get { return HasComponent(34); }
        set {
            if (value != isSameSwapActivatable) {
                var index = 34;
                if (value) {
                    // The index 34 pool refills only through removals of this flag.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : sameSwapActivatableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 35; like every flag it only adds or removes a component and does nothing else
    /// to the entity.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent destroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent();

    public bool isDestroyed {
        get { return HasComponent(35); }
        set {
            // isDestroyed = true on an entity already marked is absorbed here, so callers need not
            // check first.
            if (value != isDestroyed) {
                var index = 35;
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

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 36, held separately from the index 35 flag.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyLockedComponent destroyLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyLockedComponent();

    public bool isDestroyLocked {
        get { return HasComponent(36); }
        set {
            if (value != isDestroyLocked) {
                var index = 36;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyLockedComponent;

                    AddComponent(index, component);
                } else {
                    // Reached only when index 36 is present, so the removal succeeds.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 37, independent of indexes 35 and 36.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.GeneratedDestroyedComponent generatedDestroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.GeneratedDestroyedComponent();

    public bool isGeneratedDestroyed {
        get { return HasComponent(37); }
        set {
            // The guard keeps the add or remove event to one per actual change.
            if (value != isGeneratedDestroyed) {
                var index = 37;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : generatedDestroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 38 with blockAxis; throws in Entitas when hasBarrier is
    /// false.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent barrier { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent)GetComponent(38); } }
    public bool hasBarrier { get { return HasComponent(38); } }

    /// <summary>
    /// AddBarrier sets blockAxis before the add, so systems reacting to the new barrier read the
    /// axis passed here.
    /// </summary>
    public void AddBarrier(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newBlockAxis) {
        var index = 38;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent));
        component.blockAxis = newBlockAxis;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceBarrier swaps the whole component; the previous instance goes to the index 38 pool
    /// with its old axis still set.
    /// </summary>
    public void ReplaceBarrier(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newBlockAxis) {
        var index = 38;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.BarrierComponent));
        component.blockAxis = newBlockAxis;
        ReplaceComponent(index, component);
    }

    public void RemoveBarrier() {
        RemoveComponent(38);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 39, set through isButton.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.ButtonComponent buttonComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.ButtonComponent();

    public bool isButton {
        get { return HasComponent(39); }
        set {
            // Setting isButton to its current value does nothing and fires no event.
            if (value != isButton) {
                var index = 39;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : buttonComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 40 holding numCrystals as an int.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent casket { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent)GetComponent(40); } }
    public bool hasCasket { get { return HasComponent(40); } }

    /// <summary>
    /// AddCasket(3) stores numCrystals 3; nothing here bounds the count, so 0 or a negative number
    /// is stored as given.
    /// </summary>
    public void AddCasket(int newNumCrystals) {
        var index = 40;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent));
        component.numCrystals = newNumCrystals;
        AddComponent(index, component);
    }

    /// <summary>
    /// Going from 3 to 2 crystals means ReplaceCasket(casket.numCrystals - 1), which fires the
    /// replace event; decrementing casket.numCrystals directly does not.
    /// </summary>
    public void ReplaceCasket(int newNumCrystals) {
        var index = 40;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CasketComponent));
        component.numCrystals = newNumCrystals;
        ReplaceComponent(index, component);
    }

    public void RemoveCasket() {
        RemoveComponent(40);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 41, a presence marker only.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.ChainComponent chainComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.ChainComponent();

    public bool isChain {
        get { return HasComponent(41); }
        set {
            if (value != isChain) {
                var index = 41;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : chainComponent;

                    // Adds the popped or static instance at slot 41.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 42 holding conveyorId as an int.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent conveyorCell { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent)GetComponent(42); } }
    public bool hasConveyorCell { get { return HasComponent(42); } }

    /// <summary>
    /// AddConveyorCell(5) records conveyorId 5; the id is not checked against any conveyor entity
    /// here.
    /// </summary>
    public void AddConveyorCell(int newConveyorId) {
        var index = 42;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent));
        component.conveyorId = newConveyorId;
        AddComponent(index, component);
    }

    public void ReplaceConveyorCell(int newConveyorId) {
        var index = 42;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorCellComponent));
        component.conveyorId = newConveyorId;
        ReplaceComponent(index, component);
    }

    public void RemoveConveyorCell() {
        RemoveComponent(42);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 43 with isClockwise; a separate slot from the cell at index
    /// 42.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent conveyor { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent)GetComponent(43); } }
    public bool hasConveyor { get { return HasComponent(43); } }

    /// <summary>
    /// AddConveyor(true) stores isClockwise true; flipping direction later needs
    /// ReplaceConveyor(false).
    /// </summary>
    public void AddConveyor(bool newIsClockwise) {
        var index = 43;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent));
        component.isClockwise = newIsClockwise;
        AddComponent(index, component);
    }

    public void ReplaceConveyor(bool newIsClockwise) {
        var index = 43;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorComponent));
        component.isClockwise = newIsClockwise;
        ReplaceComponent(index, component);
    }

    public void RemoveConveyor() {
        RemoveComponent(43);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 44 holding the next Position.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent conveyorNextPosition { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent)GetComponent(44); } }
    public bool hasConveyorNextPosition { get { return HasComponent(44); } }

    /// <summary>
    /// AddConveyorNextPosition assigns newNext to next before the add, so the component is complete
    /// when observers see it.
    /// </summary>
    public void AddConveyorNextPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newNext) {
        var index = 44;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent));
        component.next = newNext;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with an equal Position still swaps components and raises the replace event.
    /// </summary>
    public void ReplaceConveyorNextPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newNext) {
        var index = 44;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorNextPositionComponent));
        component.next = newNext;
        ReplaceComponent(index, component);
    }

    public void RemoveConveyorNextPosition() {
        RemoveComponent(44);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 45, independent of the conveyor data at 42 to 44.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorPlateComponent conveyorPlateComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorPlateComponent();

    public bool isConveyorPlate {
        get { return HasComponent(45); }
        set {
            // Setting isConveyorPlate true on an entity that has it is a no-op.
            if (value != isConveyorPlate) {
                var index = 45;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : conveyorPlateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 46, set through isCrate.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CrateComponent crateComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CrateComponent();

    public bool isCrate {
        get { return HasComponent(46); }
        set {
            if (value != isCrate) {
                var index = 46;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : crateComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance for the next entity flagged at index 46.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 47, separate from the crystal count stored at index 40.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CrystalComponent crystalComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.CrystalComponent();

    public bool isCrystal {
        get { return HasComponent(47); }
        set {
            // Only a change in state reaches the add or remove call.
            if (value != isCrystal) {
                var index = 47;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : crystalComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 48, set through isGlass.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Glass.GlassComponent glassComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Glass.GlassComponent();

    public bool isGlass {
        get { return HasComponent(48); }
        set {
            if (value != isGlass) {
                var index = 48;
                if (value) {
                    // The index 48 pool holds instances from earlier removals; the static one is
                    // used only once it is empty.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : glassComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 49, set through isIce.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.IceComponent iceComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.IceComponent();

    public bool isIce {
        get { return HasComponent(49); }
        set {
            // Toggling goes through AddComponent and RemoveComponent, so each change is visible to
            // groups on index 49.
            if (value != isIce) {
                var index = 49;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : iceComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 50, set through isKey.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.KeyComponent keyComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.KeyComponent();

    public bool isKey {
        get { return HasComponent(50); }
        set {
            if (value != isKey) {
                var index = 50;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : keyComponent;

                    // Adds at slot 50 only after the guard confirmed it was empty.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 51, set through isRock.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.RockComponent rockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.RockComponent();

    public bool isRock {
        get { return HasComponent(51); }
        set {
            // Repeated false sets on an entity without the flag are absorbed here.
            if (value != isRock) {
                var index = 51;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : rockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 52 holding headEntityId.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent statuette { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent)GetComponent(52); } }
    public bool hasStatuette { get { return HasComponent(52); } }

    /// <summary>
    /// AddStatuette(12) stores 12 as headEntityId; the link is a plain int, so removing the head
    /// entity leaves this value as it was.
    /// </summary>
    public void AddStatuette(int newHeadEntityId) {
        var index = 52;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent));
        component.headEntityId = newHeadEntityId;
        AddComponent(index, component);
    }

    public void ReplaceStatuette(int newHeadEntityId) {
        var index = 52;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent));
        component.headEntityId = newHeadEntityId;
        ReplaceComponent(index, component);
    }

    public void RemoveStatuette() {
        RemoveComponent(52);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 53 holding a Direction2D; separate from the index 52
    /// component.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent statuetteHead { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent)GetComponent(53); } }
    public bool hasStatuetteHead { get { return HasComponent(53); } }

    /// <summary>
    /// AddStatuetteHead sets direction before adding; turning the head later needs
    /// ReplaceStatuetteHead.
    /// </summary>
    public void AddStatuetteHead(Zalrelor.Sherlock.Support.Enum.Direction2D newDirection) {
        var index = 53;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent));
        component.direction = newDirection;
        AddComponent(index, component);
    }

    public void ReplaceStatuetteHead(Zalrelor.Sherlock.Support.Enum.Direction2D newDirection) {
        var index = 53;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteHeadComponent));
        component.direction = newDirection;
        ReplaceComponent(index, component);
    }

    public void RemoveStatuetteHead() {
        RemoveComponent(53);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 54, set through isCellFallBlock.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.CellFallBlockComponent cellFallBlockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.CellFallBlockComponent();

    public bool isCellFallBlock {
        get { return HasComponent(54); }
        set {
            // The guard avoids the throw a second AddComponent on slot 54 would cause.
            if (value != isCellFallBlock) {
                var index = 54;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cellFallBlockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 55, set through isFallable.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallableComponent fallableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallableComponent();

    public bool isFallable {
        get { return HasComponent(55); }
        set {
            if (value != isFallable) {
                var index = 55;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallableComponent;

                    AddComponent(index, component);
                } else {
                    // Removal sends the instance to the index 55 pool.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 56, held independently of index 55.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallableLockedComponent fallableLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallableLockedComponent();

    public bool isFallableLocked {
        get { return HasComponent(56); }
        set {
            // Each real change raises one add or remove event on slot 56.
            if (value != isFallableLocked) {
                var index = 56;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallableLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 57 with isAdded and the FallingPathNode array.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent fallingPath { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent)GetComponent(57); } }
    public bool hasFallingPath { get { return HasComponent(57); } }

    /// <summary>
    /// The node array is kept by reference, and isAdded and value are both set before the add, so
    /// observers get the complete path.
    /// </summary>
    public void AddFallingPath(bool newIsAdded, Zalrelor.Sherlock.Game.Controller.Gameplay.Support.FallingPathNode[] newValue) {
        var index = 57;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent));
        component.isAdded = newIsAdded;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Handing Replace a new array is what raises the replace event; editing the old array's nodes
    /// in place does not.
    /// </summary>
    public void ReplaceFallingPath(bool newIsAdded, Zalrelor.Sherlock.Game.Controller.Gameplay.Support.FallingPathNode[] newValue) {
        var index = 57;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallingPathComponent));
        component.isAdded = newIsAdded;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFallingPath() {
        RemoveComponent(57);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 58, set through isFallLocked.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallLockedComponent fallLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall.FallLockedComponent();

    public bool isFallLocked {
        get { return HasComponent(58); }
        set {
            // Repeated true sets are absorbed and add nothing.
            if (value != isFallLocked) {
                var index = 58;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 59, set through isSpace.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Field.SpaceComponent spaceComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Field.SpaceComponent();

    public bool isSpace {
        get { return HasComponent(59); }
        set {
            if (value != isSpace) {
                var index = 59;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spaceComponent;

                    // Adds the popped or static instance at slot 59.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 60, independent of the link data at index 61.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowerComponent followerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowerComponent();

    public bool isFollower {
        get { return HasComponent(60); }
        set {
            // The guard keeps isFollower idempotent in both directions.
            if (value != isFollower) {
                var index = 60;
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

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 61 holding elementId.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent followLink { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent)GetComponent(61); } }
    public bool hasFollowLink { get { return HasComponent(61); } }

    /// <summary>
    /// AddFollowLink(9) stores 9 as elementId; the entity need not carry the index 60 flag for this
    /// to succeed.
    /// </summary>
    public void AddFollowLink(int newElementId) {
        var index = 61;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent));
        component.elementId = newElementId;
        AddComponent(index, component);
    }

    public void ReplaceFollowLink(int newElementId) {
        var index = 61;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowLinkComponent));
        component.elementId = newElementId;
        ReplaceComponent(index, component);
    }

    public void RemoveFollowLink() {
        RemoveComponent(61);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 62, set through isFieldIdle.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.FieldIdleComponent fieldIdleComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.FieldIdleComponent();

    public bool isFieldIdle {
        get { return HasComponent(62); }
        set {
            // Setting the flag to its current state raises no event, so watchers see only real
            // transitions.
            if (value != isFieldIdle) {
                var index = 62;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fieldIdleComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 63, set through isTurnComplete.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCompleteComponent turnCompleteComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCompleteComponent();

    public bool isTurnComplete {
        get { return HasComponent(63); }
        set {
            if (value != isTurnComplete) {
                var index = 63;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : turnCompleteComponent;

                    AddComponent(index, component);
                } else {
                    // Reached only when the flag is present, so removal cannot throw for a missing
                    // component.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 64 holding turnCount.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent turnCounter { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent)GetComponent(64); } }
    public bool hasTurnCounter { get { return HasComponent(64); } }

    /// <summary>
    /// AddTurnCounter(0) starts the count; a second Add on the same entity throws, so later updates
    /// go through Replace.
    /// </summary>
    public void AddTurnCounter(int newTurnCount) {
        var index = 64;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent));
        component.turnCount = newTurnCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceTurnCounter(turnCounter.turnCount + 1) takes 4 to 5 and raises the replace event;
    /// turnCounter.turnCount++ would change the value without it.
    /// </summary>
    public void ReplaceTurnCounter(int newTurnCount) {
        var index = 64;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState.TurnCounterComponent));
        component.turnCount = newTurnCount;
        ReplaceComponent(index, component);
    }

    public void RemoveTurnCounter() {
        RemoveComponent(64);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 65 holding x.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent entryLine { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent)GetComponent(65); } }
    public bool hasEntryLine { get { return HasComponent(65); } }

    /// <summary>
    /// AddEntryLine(3) stores x 3; the value isn't checked against the field's width here.
    /// </summary>
    public void AddEntryLine(int newX) {
        var index = 65;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent));
        component.x = newX;
        AddComponent(index, component);
    }

    public void ReplaceEntryLine(int newX) {
        var index = 65;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.EntryLineComponent));
        component.x = newX;
        ReplaceComponent(index, component);
    }

    public void RemoveEntryLine() {
        RemoveComponent(65);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 66, set through isRandomElement.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.RandomElementComponent randomElementComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation.RandomElementComponent();

    public bool isRandomElement {
        get { return HasComponent(66); }
        set {
            // Only real changes reach the add or remove call.
            if (value != isRandomElement) {
                var index = 66;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : randomElementComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 67 holding goalIndex; a separate slot from goalElement at
    /// index 108.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent goalElementCollectAnimationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent)GetComponent(67); } }
    public bool hasGoalElementCollectAnimationIntent { get { return HasComponent(67); } }

    /// <summary>
    /// AddGoalElementCollectAnimationIntent(1) stores goalIndex 1 without checking it against any
    /// goal list.
    /// </summary>
    public void AddGoalElementCollectAnimationIntent(int newGoalIndex) {
        var index = 67;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent));
        component.goalIndex = newGoalIndex;
        AddComponent(index, component);
    }

    public void ReplaceGoalElementCollectAnimationIntent(int newGoalIndex) {
        var index = 67;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal.GoalElementCollectAnimationIntentComponent));
        component.goalIndex = newGoalIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveGoalElementCollectAnimationIntent() {
        RemoveComponent(67);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 68 holding value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent healthLoss { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent)GetComponent(68); } }
    public bool hasHealthLoss { get { return HasComponent(68); } }

    /// <summary>
    /// AddHealthLoss(2) stores 2 as given; it doesn't touch health at index 95.
    /// </summary>
    public void AddHealthLoss(int newValue) {
        var index = 68;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHealthLoss(int newValue) {
        var index = 68;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health.HealthLossComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthLoss() {
        RemoveComponent(68);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 69 holding damage.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent hit { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent)GetComponent(69); } }
    public bool hasHit { get { return HasComponent(69); } }

    /// <summary>
    /// AddHit throws in Entitas when index 69 is already set, so a second hit in the same pass must
    /// go through ReplaceHit, which overwrites rather than sums: ReplaceHit(3) after AddHit(2)
    /// leaves 3.
    /// </summary>
    public void AddHit(int newDamage) {
        var index = 69;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent));
        component.damage = newDamage;
        AddComponent(index, component);
    }

    public void ReplaceHit(int newDamage) {
        var index = 69;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitComponent));
        component.damage = newDamage;
        ReplaceComponent(index, component);
    }

    public void RemoveHit() {
        RemoveComponent(69);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 70, set through isHitByMatchAdjacency.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.Prerequisite.HitByMatchAdjacencyComponent hitByMatchAdjacencyComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.Prerequisite.HitByMatchAdjacencyComponent();

    public bool isHitByMatchAdjacency {
        get { return HasComponent(70); }
        set {
            // Repeated sets are absorbed here.
            if (value != isHitByMatchAdjacency) {
                var index = 70;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hitByMatchAdjacencyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 71 holding damage, separate from hit at index 69.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent topDownHit { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent)GetComponent(71); } }
    public bool hasTopDownHit { get { return HasComponent(71); } }

    /// <summary>
    /// AddTopDownHit writes damage into a pooled or new component before adding it at slot 71.
    /// </summary>
    public void AddTopDownHit(int newDamage) {
        var index = 71;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent));
        component.damage = newDamage;
        AddComponent(index, component);
    }

    public void ReplaceTopDownHit(int newDamage) {
        var index = 71;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.TopDownHitComponent));
        component.damage = newDamage;
        ReplaceComponent(index, component);
    }

    public void RemoveTopDownHit() {
        RemoveComponent(71);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 72; its index field holds a CoverPositionIndex, not the slot
    /// number.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent coverLayer { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent)GetComponent(72); } }
    public bool hasCoverLayer { get { return HasComponent(72); } }

    /// <summary>
    /// The parameter newIndex fills the component's index field, while the local index 72 names the
    /// entity slot; they share a name only.
    /// </summary>
    public void AddCoverLayer(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverPositionIndex newIndex) {
        var index = 72;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent));
        component.index = newIndex;
        AddComponent(index, component);
    }

    public void ReplaceCoverLayer(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverPositionIndex newIndex) {
        var index = 72;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.CoverLayerComponent));
        component.index = newIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveCoverLayer() {
        RemoveComponent(72);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 73, set through isFieldStructureLayer.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.FieldStructureLayerComponent fieldStructureLayerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.FieldStructureLayerComponent();

    public bool isFieldStructureLayer {
        get { return HasComponent(73); }
        set {
            // Only a change reaches AddComponent or RemoveComponent.
            if (value != isFieldStructureLayer) {
                var index = 73;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fieldStructureLayerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 74, set through isMainLayer.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.MainLayerComponent mainLayerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.MainLayerComponent();

    public bool isMainLayer {
        get { return HasComponent(74); }
        set {
            if (value != isMainLayer) {
                var index = 74;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : mainLayerComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance at index 74.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 75 holding a StructureLowerPositionIndex in its index field.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent structureLowerPosition { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent)GetComponent(75); } }
    public bool hasStructureLowerPosition { get { return HasComponent(75); } }

    /// <summary>
    /// As with the cover layer, newIndex is component data and the local 75 is the slot.
    /// </summary>
    public void AddStructureLowerPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionIndex newIndex) {
        var index = 75;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent));
        component.index = newIndex;
        AddComponent(index, component);
    }

    public void ReplaceStructureLowerPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionIndex newIndex) {
        var index = 75;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureLowerPositionComponent));
        component.index = newIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveStructureLowerPosition() {
        RemoveComponent(75);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 76 holding a StructureUpperPositionIndex; independent of
    /// index 75.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent structureUpperPosition { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent)GetComponent(76); } }
    public bool hasStructureUpperPosition { get { return HasComponent(76); } }

    /// <summary>
    /// Writes the upper position before adding at slot 76.
    /// </summary>
    public void AddStructureUpperPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionIndex newIndex) {
        var index = 76;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent));
        component.index = newIndex;
        AddComponent(index, component);
    }

    public void ReplaceStructureUpperPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionIndex newIndex) {
        var index = 76;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.StructureUpperPositionComponent));
        component.index = newIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveStructureUpperPosition() {
        RemoveComponent(76);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 77 holding a SubstratePositionIndex.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent substrateLayer { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent)GetComponent(77); } }
    public bool hasSubstrateLayer { get { return HasComponent(77); } }

    /// <summary>
    /// Sets the component's index field from newIndex, then adds at slot 77.
    /// </summary>
    public void AddSubstrateLayer(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstratePositionIndex newIndex) {
        var index = 77;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent));
        component.index = newIndex;
        AddComponent(index, component);
    }

    public void ReplaceSubstrateLayer(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstratePositionIndex newIndex) {
        var index = 77;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer.SubstrateLayerComponent));
        component.index = newIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveSubstrateLayer() {
        RemoveComponent(77);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 78 with count and multiplier.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent lightningGenerate { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent)GetComponent(78); } }
    public bool hasLightningGenerate { get { return HasComponent(78); } }

    /// <summary>
    /// AddLightningGenerate(4, 2) stores count 4 and multiplier 2 as separate fields; nothing here
    /// multiplies them.
    /// </summary>
    public void AddLightningGenerate(int newCount, int newMultiplier) {
        var index = 78;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent));
        component.count = newCount;
        component.multiplier = newMultiplier;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are replaced together, so keep the current count when changing only the
    /// multiplier.
    /// </summary>
    public void ReplaceLightningGenerate(int newCount, int newMultiplier) {
        var index = 78;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LightningGenerateComponent));
        component.count = newCount;
        component.multiplier = newMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveLightningGenerate() {
        RemoveComponent(78);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 79, separate from matchDemand at index 82.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.AuxMatchDemandComponent auxMatchDemandComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.AuxMatchDemandComponent();

    public bool isAuxMatchDemand {
        get { return HasComponent(79); }
        set {
            // Repeated true sets don't add a second component.
            if (value != isAuxMatchDemand) {
                var index = 79;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : auxMatchDemandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 80, set through isHitMatchedGridLocked.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.HitMatchedGridLockedComponent hitMatchedGridLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.HitMatchedGridLockedComponent();

    public bool isHitMatchedGridLocked {
        get { return HasComponent(80); }
        set {
            if (value != isHitMatchedGridLocked) {
                var index = 80;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hitMatchedGridLockedComponent;

                    // Adds the chosen instance at slot 80.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 81, set through isMatchable.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchableComponent matchableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchableComponent();

    public bool isMatchable {
        get { return HasComponent(81); }
        set {
            // The guard makes the setter safe to call in either direction on any entity.
            if (value != isMatchable) {
                var index = 81;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : matchableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 82, set through isMatchDemand.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchDemandComponent matchDemandComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchDemandComponent();

    public bool isMatchDemand {
        get { return HasComponent(82); }
        set {
            if (value != isMatchDemand) {
                var index = 82;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : matchDemandComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance for the next use at index 82.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 83 holding a ComboType.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent matchedCombo { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent)GetComponent(83); } }
    public bool hasMatchedCombo { get { return HasComponent(83); } }

    /// <summary>
    /// AddMatchedCombo stores comboType before adding; it sets none of the combo flags at indexes
    /// 24 to 34.
    /// </summary>
    public void AddMatchedCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType newComboType) {
        var index = 83;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent));
        component.comboType = newComboType;
        AddComponent(index, component);
    }

    public void ReplaceMatchedCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType newComboType) {
        var index = 83;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComboComponent));
        component.comboType = newComboType;
        ReplaceComponent(index, component);
    }

    public void RemoveMatchedCombo() {
        RemoveComponent(83);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 84 with a uint matchId, separate from the matchId component
    /// at index 85.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent matched { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent)GetComponent(84); } }
    public bool hasMatched { get { return HasComponent(84); } }

    /// <summary>
    /// AddMatched(7) stores matchId 7 at index 84 only; index 85 keeps whatever it held.
    /// </summary>
    public void AddMatched(uint newMatchId) {
        var index = 84;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent));
        component.matchId = newMatchId;
        AddComponent(index, component);
    }

    public void ReplaceMatched(uint newMatchId) {
        var index = 84;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchedComponent));
        component.matchId = newMatchId;
        ReplaceComponent(index, component);
    }

    public void RemoveMatched() {
        RemoveComponent(84);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// The property named matchId returns the component at index 85, whose value field holds the
    /// uint.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent matchId { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent)GetComponent(85); } }
    public bool hasMatchId { get { return HasComponent(85); } }

    /// <summary>
    /// AddMatchId and AddMatched write different slots, so code that needs both must call both.
    /// </summary>
    public void AddMatchId(uint newValue) {
        var index = 85;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMatchId(uint newValue) {
        var index = 85;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMatchId() {
        RemoveComponent(85);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 86, set through isMatchLocked.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchLockedComponent matchLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.MatchLockedComponent();

    public bool isMatchLocked {
        get { return HasComponent(86); }
        set {
            // Repeated sets are absorbed here.
            if (value != isMatchLocked) {
                var index = 86;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : matchLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 87 holding entityId.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent target { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)GetComponent(87); } }
    public bool hasTarget { get { return HasComponent(87); } }

    /// <summary>
    /// AddTarget(11) stores 11 with no check that such an entity exists.
    /// </summary>
    public void AddTarget(int newEntityId) {
        var index = 87;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent));
        component.entityId = newEntityId;
        AddComponent(index, component);
    }

    public void ReplaceTarget(int newEntityId) {
        var index = 87;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent));
        component.entityId = newEntityId;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget() {
        RemoveComponent(87);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 88, independent of the target data at 87.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetLockedComponent targetLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetLockedComponent();

    public bool isTargetLocked {
        get { return HasComponent(88); }
        set {
            // Only real changes fire an event on slot 88.
            if (value != isTargetLocked) {
                var index = 88;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : targetLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 89, set through isPermitSelection.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.PermitSelectionComponent permitSelectionComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.PermitSelectionComponent();

    public bool isPermitSelection {
        get { return HasComponent(89); }
        set {
            if (value != isPermitSelection) {
                var index = 89;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : permitSelectionComponent;

                    // Adds the popped or static instance at slot 89.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 90, set through isSelectable.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.SelectableComponent selectableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.SelectableComponent();

    public bool isSelectable {
        get { return HasComponent(90); }
        set {
            // Setting isSelectable to its current value is a no-op.
            if (value != isSelectable) {
                var index = 90;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : selectableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 91, held independently of isSelectable at 90: the setter doesn't check that
    /// flag.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.SelectedComponent selectedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection.SelectedComponent();

    public bool isSelected {
        get { return HasComponent(91); }
        set {
            if (value != isSelected) {
                var index = 91;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : selectedComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance for index 91.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 92, set through isPotentialMatchDemand.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle.PotentialMatchDemandComponent potentialMatchDemandComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle.PotentialMatchDemandComponent();

    public bool isPotentialMatchDemand {
        get { return HasComponent(92); }
        set {
            // Only changes reach AddComponent or RemoveComponent.
            if (value != isPotentialMatchDemand) {
                var index = 92;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : potentialMatchDemandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 93, set through isShuffleIgnore.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle.ShuffleIgnoreComponent shuffleIgnoreComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle.ShuffleIgnoreComponent();

    public bool isShuffleIgnore {
        get { return HasComponent(93); }
        set {
            if (value != isShuffleIgnore) {
                var index = 93;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shuffleIgnoreComponent;

                    // Adds the chosen instance at slot 93.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 94 with byte width and height, separate from the int sizes of
    /// field at index 4.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent size { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent)GetComponent(94); } }
    public bool hasSize { get { return HasComponent(94); } }

    /// <summary>
    /// Width and height are bytes, from 0 to 255: an int needs an explicit cast, and an unchecked
    /// (byte)300 arrives here as 44.
    /// </summary>
    public void AddSize(byte newWidth, byte newHeight) {
        var index = 94;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent));
        component.width = newWidth;
        component.height = newHeight;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both bytes are replaced together, so keep the current size.width when changing only the
    /// height.
    /// </summary>
    public void ReplaceSize(byte newWidth, byte newHeight) {
        var index = 94;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SizeComponent));
        component.width = newWidth;
        component.height = newHeight;
        ReplaceComponent(index, component);
    }

    public void RemoveSize() {
        RemoveComponent(94);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 95 holding value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent health { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent)GetComponent(95); } }
    public bool hasHealth { get { return HasComponent(95); } }

    /// <summary>
    /// AddHealth(3) stores 3; healthLoss at index 68 is not subtracted here.
    /// </summary>
    public void AddHealth(int newValue) {
        var index = 95;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceHealth(health.value - 1) takes 3 to 2 and raises the replace event; nothing stops the
    /// value going below zero.
    /// </summary>
    public void ReplaceHealth(int newValue) {
        var index = 95;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.HealthComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealth() {
        RemoveComponent(95);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 96, separate from the superCombo data at 97.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboActivateComponent superComboActivateComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboActivateComponent();

    public bool isSuperComboActivate {
        get { return HasComponent(96); }
        set {
            // Repeated sets are absorbed here.
            if (value != isSuperComboActivate) {
                var index = 96;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : superComboActivateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 97 with superComboType, sourceId and targetId.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent superCombo { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent)GetComponent(97); } }
    public bool hasSuperCombo { get { return HasComponent(97); } }

    /// <summary>
    /// All three fields are set before the add, so observers see a complete record; the ids are
    /// plain ints and not checked.
    /// </summary>
    public void AddSuperCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboType newSuperComboType, int newSourceId, int newTargetId) {
        var index = 97;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent));
        component.superComboType = newSuperComboType;
        component.sourceId = newSourceId;
        component.targetId = newTargetId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace rewrites all three fields; pass current values for any that stay.
    /// </summary>
    public void ReplaceSuperCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboType newSuperComboType, int newSourceId, int newTargetId) {
        var index = 97;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo.SuperComboComponent));
        component.superComboType = newSuperComboType;
        component.sourceId = newSourceId;
        component.targetId = newTargetId;
        ReplaceComponent(index, component);
    }

    public void RemoveSuperCombo() {
        RemoveComponent(97);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 98, set through isSwapCanceled.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapCanceledComponent swapCanceledComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapCanceledComponent();

    public bool isSwapCanceled {
        get { return HasComponent(98); }
        set {
            // The guard keeps isSwapCanceled idempotent.
            if (value != isSwapCanceled) {
                var index = 98;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swapCanceledComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 99, set through isSwapComboMarker.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapComboMarkerComponent swapComboMarkerComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapComboMarkerComponent();

    public bool isSwapComboMarker {
        get { return HasComponent(99); }
        set {
            if (value != isSwapComboMarker) {
                var index = 99;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swapComboMarkerComponent;

                    // Adds the chosen instance at slot 99.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 100 with linkedId and isSource.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent swapIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent)GetComponent(100); } }
    public bool hasSwapIntent { get { return HasComponent(100); } }

    /// <summary>
    /// AddSwapIntent(5, true) marks this entity as the source linked to id 5; the setter does
    /// nothing to the other entity, so its side is added separately.
    /// </summary>
    public void AddSwapIntent(int newLinkedId, bool newIsSource) {
        var index = 100;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent));
        component.linkedId = newLinkedId;
        component.isSource = newIsSource;
        AddComponent(index, component);
    }

    public void ReplaceSwapIntent(int newLinkedId, bool newIsSource) {
        var index = 100;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentComponent));
        component.linkedId = newLinkedId;
        component.isSource = newIsSource;
        ReplaceComponent(index, component);
    }

    public void RemoveSwapIntent() {
        RemoveComponent(100);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 101, independent of swapIntent at 100.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentLockedComponent swapIntentLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapIntentLockedComponent();

    public bool isSwapIntentLocked {
        get { return HasComponent(101); }
        set {
            // Only real changes fire an event on slot 101.
            if (value != isSwapIntentLocked) {
                var index = 101;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swapIntentLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 102, set through isSwappable.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwappableComponent swappableComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwappableComponent();

    public bool isSwappable {
        get { return HasComponent(102); }
        set {
            if (value != isSwappable) {
                var index = 102;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swappableComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance at index 102.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 103, held independently of isSwapCanceled at 98.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapSucceedComponent swapSucceedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap.SwapSucceedComponent();

    public bool isSwapSucceed {
        get { return HasComponent(103); }
        set {
            // Repeated sets are absorbed here.
            if (value != isSwapSucceed) {
                var index = 103;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swapSucceedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 104 with viewElementId and isCreated.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent viewElement { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent)GetComponent(104); } }
    public bool hasViewElement { get { return HasComponent(104); } }

    /// <summary>
    /// AddViewElement(20, false) stores both fields before adding; flipping isCreated later needs
    /// ReplaceViewElement with the same id.
    /// </summary>
    public void AddViewElement(int newViewElementId, bool newIsCreated) {
        var index = 104;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent));
        component.viewElementId = newViewElementId;
        component.isCreated = newIsCreated;
        AddComponent(index, component);
    }

    public void ReplaceViewElement(int newViewElementId, bool newIsCreated) {
        var index = 104;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewElementComponent));
        component.viewElementId = newViewElementId;
        component.isCreated = newIsCreated;
        ReplaceComponent(index, component);
    }

    public void RemoveViewElement() {
        RemoveComponent(104);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 105, set through isViewLess.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewLessComponent viewLessComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.ViewLessComponent();

    public bool isViewLess {
        get { return HasComponent(105); }
        set {
            // The setter doesn't check viewElement at index 104, so the two can coexist.
            if (value != isViewLess) {
                var index = 105;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : viewLessComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 106 holding value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent id { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)GetComponent(106); } }
    public bool hasId { get { return HasComponent(106); } }

    /// <summary>
    /// AddId(17) stores 17; this accessor doesn't check that another entity already uses that id.
    /// </summary>
    public void AddId(int newValue) {
        var index = 106;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceId keeps the slot filled and raises the replace event, so anything tracking index 106
    /// sees the new id.
    /// </summary>
    public void ReplaceId(int newValue) {
        var index = 106;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveId() {
        RemoveComponent(106);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 107 holding a Position value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent position { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent)GetComponent(107); } }
    public bool hasPosition { get { return HasComponent(107); } }

    /// <summary>
    /// AddPosition throws in Entitas when index 107 is filled, so moving an entity goes through
    /// ReplacePosition.
    /// </summary>
    public void AddPosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newValue) {
        var index = 107;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplacePosition raises the replace event with the new component; the old one goes to the
    /// index 107 pool.
    /// </summary>
    public void ReplacePosition(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newValue) {
        var index = 107;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(107);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 108 holding goalIndex.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent goalElement { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent)GetComponent(108); } }
    public bool hasGoalElement { get { return HasComponent(108); } }

    /// <summary>
    /// AddGoalElement(0) stores goalIndex 0 at slot 108, separate from the animation intent at 67.
    /// </summary>
    public void AddGoalElement(int newGoalIndex) {
        var index = 108;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent));
        component.goalIndex = newGoalIndex;
        AddComponent(index, component);
    }

    public void ReplaceGoalElement(int newGoalIndex) {
        var index = 108;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalElementComponent));
        component.goalIndex = newGoalIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveGoalElement() {
        RemoveComponent(108);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 109, set through isUpdateViewPosition.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.UpdateViewPositionComponent updateViewPositionComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.UpdateViewPositionComponent();

    public bool isUpdateViewPosition {
        get { return HasComponent(109); }
        set {
            // Setting true twice adds once, so repeated requests don't stack.
            if (value != isUpdateViewPosition) {
                var index = 109;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : updateViewPositionComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 110, set through isCollectAnimationIntent.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Collect.CollectAnimationIntentComponent collectAnimationIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Collect.CollectAnimationIntentComponent();

    public bool isCollectAnimationIntent {
        get { return HasComponent(110); }
        set {
            if (value != isCollectAnimationIntent) {
                var index = 110;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : collectAnimationIntentComponent;

                    // Adds the chosen instance at slot 110.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 111, set through isComboActivationAffected.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Combo.ComboActivationAffectedComponent comboActivationAffectedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Combo.ComboActivationAffectedComponent();

    public bool isComboActivationAffected {
        get { return HasComponent(111); }
        set {
            // Only changes reach the add or remove call.
            if (value != isComboActivationAffected) {
                var index = 111;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : comboActivationAffectedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 112, distinct from the similarly named flag at 113.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Destroy.DestroyAnimationLockComponent destroyAnimationLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Destroy.DestroyAnimationLockComponent();

    public bool isDestroyAnimationLock {
        get { return HasComponent(112); }
        set {
            // Repeated sets are absorbed here.
            if (value != isDestroyAnimationLock) {
                var index = 112;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyAnimationLockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 113, held independently of index 112.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Destroy.DestroyAnimationLockedComponent destroyAnimationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Destroy.DestroyAnimationLockedComponent();

    public bool isDestroyAnimationLocked {
        get { return HasComponent(113); }
        set {
            if (value != isDestroyAnimationLocked) {
                var index = 113;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyAnimationLockedComponent;

                    AddComponent(index, component);
                } else {
                    // Removal pools the instance at index 113.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 114, set through isFallAnimation.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Fall.FallAnimationComponent fallAnimationComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Fall.FallAnimationComponent();

    public bool isFallAnimation {
        get { return HasComponent(114); }
        set {
            // The guard keeps isFallAnimation idempotent in both directions.
            if (value != isFallAnimation) {
                var index = 114;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallAnimationComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 115, independent of index 114.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Fall.FallAnimationLockedComponent fallAnimationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Fall.FallAnimationLockedComponent();

    public bool isFallAnimationLocked {
        get { return HasComponent(115); }
        set {
            if (value != isFallAnimationLocked) {
                var index = 115;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallAnimationLockedComponent;

                    // Adds the chosen instance at slot 115.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 116 holding healthLeft.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent loseHealthAnimationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent)GetComponent(116); } }
    public bool hasLoseHealthAnimationIntent { get { return HasComponent(116); } }

    /// <summary>
    /// AddLoseHealthAnimationIntent(1) stores healthLeft 1 as given; it doesn't read health at
    /// index 95.
    /// </summary>
    public void AddLoseHealthAnimationIntent(int newHealthLeft) {
        var index = 116;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent));
        component.healthLeft = newHealthLeft;
        AddComponent(index, component);
    }

    public void ReplaceLoseHealthAnimationIntent(int newHealthLeft) {
        var index = 116;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health.LoseHealthAnimationIntentComponent));
        component.healthLeft = newHealthLeft;
        ReplaceComponent(index, component);
    }

    public void RemoveLoseHealthAnimationIntent() {
        RemoveComponent(116);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 117, set through isRenderPositionLocked.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.RenderPositionLockedComponent renderPositionLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.RenderPositionLockedComponent();

    public bool isRenderPositionLocked {
        get { return HasComponent(117); }
        set {
            // Only a real change reaches the add or remove call.
            if (value != isRenderPositionLocked) {
                var index = 117;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : renderPositionLockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Returns the component at index 118 holding initialPos.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent shuffleAnimationIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent)GetComponent(118); } }
    public bool hasShuffleAnimationIntent { get { return HasComponent(118); } }

    /// <summary>
    /// Stores initialPos before adding at slot 118; position at index 107 is left alone.
    /// </summary>
    public void AddShuffleAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newInitialPos) {
        var index = 118;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent));
        component.initialPos = newInitialPos;
        AddComponent(index, component);
    }

    public void ReplaceShuffleAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newInitialPos) {
        var index = 118;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle.ShuffleAnimationIntentComponent));
        component.initialPos = newInitialPos;
        ReplaceComponent(index, component);
    }

    public void RemoveShuffleAnimationIntent() {
        RemoveComponent(118);
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag at index 119, set through isViewCreationLocked, with the usual static-instance
    /// fallback.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.ViewCreationLockedComponent viewCreationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.ViewCreationLockedComponent();

    public bool isViewCreationLocked {
        get { return HasComponent(119); }
        set {
            // Setting isViewCreationLocked to its current value is a no-op and fires no event.
            if (value != isViewCreationLocked) {
                var index = 119;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : viewCreationLockedComponent;

                    AddComponent(index, component);
                } else {
                    // Removal sends the instance to the index 119 pool for reuse.
                    RemoveComponent(index);
                }
            }
        }
    }
}
