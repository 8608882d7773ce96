/*
 * Gives the state entity typed access to its components, each stored in a fixed numbered slot of
 * the Entitas entity, so gameplay code can read, add, replace and remove state without handling
 * raw indices. Data components get a getter, a has-check and Add, Replace and Remove methods.
 * These fill a pooled component from their arguments and pass it to the base entity, whose calls
 * raise the added, replaced and removed events that groups and reactive systems watch. Marker
 * components appear as boolean properties whose setter attaches a pooled or static shared
 * instance, or removes it, and does nothing when the value is unchanged. Two listener components
 * hold lists that helper overloads grow and shrink, dropping the component once its list is empty.
 */
using System;

/// <summary>
/// Keeps the class out of code-coverage measurement, so the many accessor bodies below count as
/// neither covered nor uncovered lines.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public sealed class StateEntity : Entitas.Entity, IComboEntity, IRainbowComboEntity, ILineComboEntity, IBombComboEntity, IDynamiteComboEntity, IAnimationLinkEntity, IAnimationLockedEntity, IColorEntity, IDestroyedEntity, IDestroyLockedEntity, IDisableAppearAnimationEntity, IExplosiveWaveBlockEntity, IIdEntity, ITargetEntity
{
    /// <summary>
    /// Marker flag on slot 25: true means the slot holds a component, false means it is empty. The
    /// component carries no values read here, so presence alone is the state. The same getter,
    /// compare, then add-or-remove shape repeats for each boolean property below, differing only in
    /// slot number and fallback instance.
    /// </summary>
    public bool isAccumulateActivation
    {
        // The getter only asks whether slot 25 is occupied; it never casts or reads the component,
        // so it is valid whether the flag is on or off.
        get { return HasComponent(25); }
        set
        {
            // Comparing with the current value first means repeated assignments are harmless.
            // Entitas throws when AddComponent targets an occupied slot or RemoveComponent an
            // empty one. Example: setting true twice adds once, and the second call sees true
            // equal to true and returns. Setting false on an entity without the flag likewise does
            // nothing and raises no event.
            if (value != isAccumulateActivation)
            {
                var index = 25;
                if (value)
                {
                    // Each slot has its own pool of retired component instances. Taking one from
                    // the pool for index 25 reuses memory instead of allocating.
                    var componentPool = GetComponentPool(index);
                    // With an empty pool (Count 0) the static accumulateActivationComponent is
                    // attached instead, so turning the flag on never allocates. That one static
                    // instance can therefore sit on several entities at the same time.
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : accumulateActivationComponent;

                    AddComponent(index, component);
                }
                else
                {
                    // Removal raises the removed event for slot 25 and passes the instance to that
                    // slot's pool, so a later enable may pop that same instance back out.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever sits in slot 26 to the action type. The Entitas base getter throws on an
    /// empty slot, so check hasAction first.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent action { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent)GetComponent(26); } }
    public bool hasAction { get { return HasComponent(26); } }

    /// <summary>
    /// Records an action type together with the integer id of the entity it concerns. Only the id
    /// is kept, not a reference to that entity. Slot 26 must be empty beforehand or Entitas rejects
    /// the add; when an action may already exist, ReplaceAction covers both cases.
    /// </summary>
    public void AddAction(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionType newType, int newEntityId) 
    {
        var index = 26;
        // CreateComponent pops a recycled instance for index 26 when the pool has one and
        // constructs a new one otherwise. Both fields are therefore written explicitly, so no
        // values left over from an earlier use survive.
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent));
        component.type = newType;
        component.entityId = newEntityId;
        // Adding raises the added event, so groups matching slot 26 see the entity only after both
        // fields are set.
        AddComponent(index, component);
    }

    /// <summary>
    /// A fresh component is built instead of editing the attached one. The swap then raises a
    /// replaced event and the previous instance goes back to the pool. If slot 26 is empty, Entitas
    /// treats the replace as an add, so this method is usable without a prior hasAction check.
    /// </summary>
    public void ReplaceAction(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionType newType, int newEntityId) 
    {
        var index = 26;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent));
        component.type = newType;
        component.entityId = newEntityId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Slot 26 must be occupied; removing from an empty slot throws, so callers unsure of the state
    /// test hasAction first.
    /// </summary>
    public void RemoveAction() 
    {
        RemoveComponent(26);
    }


    /// <summary>
    /// Gives the booster type and its used flag held in slot 29; only valid while hasActiveBooster
    /// is true.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent activeBooster { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent)GetComponent(29); } }
    public bool hasActiveBooster { get { return HasComponent(29); } }

    /// <summary>
    /// Pairs a booster type with whether it has already been used. The pair is stored exactly as
    /// given, so a caller can create an entry that starts out used.
    /// </summary>
    public void AddActiveBooster(Zalrelor.Sherlock.Game.Model.Booster.BoosterType newType, bool newIsUsed) 
    {
        var index = 29;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent));
        component.type = newType;
        component.isUsed = newIsUsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: an entity holding type T with isUsed false, replaced with T and true, ends up with
    /// a new instance carrying T and true. The old instance is returned to the pool for index 29,
    /// so anything still holding it sees stale values.
    /// </summary>
    public void ReplaceActiveBooster(Zalrelor.Sherlock.Game.Model.Booster.BoosterType newType, bool newIsUsed) 
    {
        var index = 29;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent));
        component.type = newType;
        component.isUsed = newIsUsed;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Clears slot 29 and raises the removed event; the slot must be filled at the time of the
    /// call.
    /// </summary>
    public void RemoveActiveBooster() 
    {
        RemoveComponent(29);
    }


    /// <summary>
    /// Reads the single count stored in slot 81; guard with hasAdditionalMoves because the base
    /// getter throws on an empty slot.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent additionalMoves { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent)GetComponent(81); } }
    public bool hasAdditionalMoves { get { return HasComponent(81); } }

    /// <summary>
    /// Stores the count as passed. Nothing here checks sign or range, so zero and negative values
    /// are kept unchanged.
    /// </summary>
    public void AddAdditionalMoves(int newCount) 
    {
        var index = 81;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent));
        component.count = newCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same count still swaps instances and raises the replaced event; observers
    /// that need to ignore no-op updates must compare values themselves.
    /// </summary>
    public void ReplaceAdditionalMoves(int newCount) 
    {
        var index = 81;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent));
        component.count = newCount;
        ReplaceComponent(index, component);
    }

    public void RemoveAdditionalMoves() 
    {
        RemoveComponent(81);
    }


    /// <summary>
    /// Slot 82 is independent of slot 81, so an entity may carry both addMoves and additionalMoves
    /// at once with unrelated counts.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent addMoves { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent)GetComponent(82); } }
    public bool hasAddMoves { get { return HasComponent(82); } }

    /// <summary>
    /// Stores both the count and where the moves came from. The source value is not interpreted
    /// here; it travels with the count to whichever code reads slot 82.
    /// </summary>
    public void AddAddMoves(int newCount, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesSource newSource) 
    {
        var index = 82;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent));
        component.count = newCount;
        component.source = newSource;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are rewritten together; changing only the count still requires passing the
    /// existing source, e.g. addMoves.source, or it is overwritten.
    /// </summary>
    public void ReplaceAddMoves(int newCount, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesSource newSource) 
    {
        var index = 82;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent));
        component.count = newCount;
        component.source = newSource;
        ReplaceComponent(index, component);
    }

    public void RemoveAddMoves() 
    {
        RemoveComponent(82);
    }


    /// <summary>
    /// Marker flag on slot 76; same compare, then add-or-remove logic as isAccumulateActivation,
    /// with animationFieldFallLockComponent as the fallback instance.
    /// </summary>
    public bool isAnimationFieldFallLock
    {
        get { return HasComponent(76); }
        set
        {
            if (value != isAnimationFieldFallLock)
            {
                var index = 76;
                if (value)
                {
                    // Pool for index 76 first; the static instance is used only when that pool
                    // holds nothing.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : animationFieldFallLockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 4 holds only an integer id of another entity. The link therefore keeps no object
    /// reference, and the id stays as set even if that entity goes away.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent animationLink { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)GetComponent(4); } }
    public bool hasAnimationLink { get { return HasComponent(4); } }

    /// <summary>
    /// Slot 4 must be empty; a second link on the same entity needs ReplaceAnimationLink.
    /// </summary>
    public void AddAnimationLink(int newAnimationEntityId) 
    {
        var index = 4;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent));
        component.animationEntityId = newAnimationEntityId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Repoints the link to another id in one step, raising a replaced event rather than a remove
    /// followed by an add.
    /// </summary>
    public void ReplaceAnimationLink(int newAnimationEntityId) 
    {
        var index = 4;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent));
        component.animationEntityId = newAnimationEntityId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Drops the link; the other entity named by the id is not touched by this call.
    /// </summary>
    public void RemoveAnimationLink() 
    {
        RemoveComponent(4);
    }


    /// <summary>
    /// Marker on slot 5 with animationLockedComponent as the fallback; setting it to its current
    /// value is a no-op.
    /// </summary>
    public bool isAnimationLocked
    {
        get { return HasComponent(5); }
        set
        {
            if (value != isAnimationLocked)
            {
                var index = 5;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : animationLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 0 holds a list of listeners for bonus coin changes; the getter returns the component,
    /// and its value is the live list.
    /// </summary>
    public AnyBonusCoinsListenerComponent anyBonusCoinsListener { get { return (AnyBonusCoinsListenerComponent)GetComponent(0); } }
    public bool hasAnyBonusCoinsListener { get { return HasComponent(0); } }

    /// <summary>
    /// Attaches the given list object itself. The single-listener overloads below later add to and
    /// remove from that same list instance.
    /// </summary>
    public void AddAnyBonusCoinsListener(System.Collections.Generic.List<IAnyBonusCoinsListener> newValue) 
    {
        var index = 0;
        var component = (AnyBonusCoinsListenerComponent)CreateComponent(index, typeof(AnyBonusCoinsListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Takes a whole list at once. Passing the list already attached re-wraps it in a new
    /// component, raising a replaced event without changing its contents.
    /// </summary>
    public void ReplaceAnyBonusCoinsListener(System.Collections.Generic.List<IAnyBonusCoinsListener> newValue) 
    {
        var index = 0;
        var component = (AnyBonusCoinsListenerComponent)CreateComponent(index, typeof(AnyBonusCoinsListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyBonusCoinsListener() 
    {
        RemoveComponent(0);
    }

    /// <summary>
    /// Registers one listener, creating the component when absent. Example: on an entity with no
    /// slot 0 component, a new empty list is made and the listener appended, so the list has 1
    /// entry. Replace then attaches it, acting as an add because the slot was empty.
    /// </summary>
    public void AddAnyBonusCoinsListener(IAnyBonusCoinsListener value) {
        // When slot 0 is filled, the existing list is reused and changed in place rather than
        // copied.
        var list = hasAnyBonusCoinsListener
            ? anyBonusCoinsListener.value
            : new System.Collections.Generic.List<IAnyBonusCoinsListener>();
        // List.Add does not check for duplicates, so registering the same listener twice stores it
        // twice.
        list.Add(value);
        // Replace is used rather than Add because the slot may already be occupied; Entitas turns
        // it into an add when it is empty.
        ReplaceAnyBonusCoinsListener(list);
    }

    /// <summary>
    /// Unregisters one listener. The first line reads the attached component without a has-check,
    /// so slot 0 must be filled before calling, or the base getter throws.
    /// </summary>
    public void RemoveAnyBonusCoinsListener(IAnyBonusCoinsListener value, bool removeComponentWhenEmpty = true) {
        var list = anyBonusCoinsListener.value;
        // List.Remove deletes only the first matching entry and returns false when the listener is
        // absent. A listener added twice therefore remains once after one call, and an unknown
        // listener changes nothing.
        list.Remove(value);
        // Example: a list with one listener becomes empty after Remove, Count is 0, and with the
        // default flag the whole component is removed. With two listeners, Count is 1 and the list
        // is re-attached via Replace.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveAnyBonusCoinsListener();
        } else {
            // Reached also when removeComponentWhenEmpty is false. An empty list then stays
            // attached, so hasAnyBonusCoinsListener keeps returning true with nothing to notify.
            ReplaceAnyBonusCoinsListener(list);
        }
    }


    /// <summary>
    /// Slot 1 mirrors slot 0 but for goals-completed listeners; the list inside is shared with the
    /// overloads below.
    /// </summary>
    public AnyGoalsCompletedListenerComponent anyGoalsCompletedListener { get { return (AnyGoalsCompletedListenerComponent)GetComponent(1); } }
    public bool hasAnyGoalsCompletedListener { get { return HasComponent(1); } }

    /// <summary>
    /// Attaches the given list instance as the value; slot 1 must be empty beforehand.
    /// </summary>
    public void AddAnyGoalsCompletedListener(System.Collections.Generic.List<IAnyGoalsCompletedListener> newValue) 
    {
        var index = 1;
        var component = (AnyGoalsCompletedListenerComponent)CreateComponent(index, typeof(AnyGoalsCompletedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Re-wraps a list in a new component for slot 1 and raises the replaced event, adding the
    /// component when the slot was empty.
    /// </summary>
    public void ReplaceAnyGoalsCompletedListener(System.Collections.Generic.List<IAnyGoalsCompletedListener> newValue) 
    {
        var index = 1;
        var component = (AnyGoalsCompletedListenerComponent)CreateComponent(index, typeof(AnyGoalsCompletedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyGoalsCompletedListener() 
    {
        RemoveComponent(1);
    }

    /// <summary>
    /// Starts a new list when slot 1 is empty, otherwise appends to the attached one. Example: two
    /// calls with listeners A and B leave a list of [A, B] on the component.
    /// </summary>
    public void AddAnyGoalsCompletedListener(IAnyGoalsCompletedListener value) {
        var list = hasAnyGoalsCompletedListener
            ? anyGoalsCompletedListener.value
            : new System.Collections.Generic.List<IAnyGoalsCompletedListener>();
        list.Add(value);
        ReplaceAnyGoalsCompletedListener(list);
    }

    /// <summary>
    /// Slot 1 must be filled when this runs. Continuing the example, removing A from [A, B] leaves
    /// [B] and replaces the component; removing B afterwards empties it and removes the component
    /// unless removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveAnyGoalsCompletedListener(IAnyGoalsCompletedListener value, bool removeComponentWhenEmpty = true) {
        var list = anyGoalsCompletedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveAnyGoalsCompletedListener();
        } else {
            ReplaceAnyGoalsCompletedListener(list);
        }
    }


    /// <summary>
    /// Slot 27 holds a possible player move: two target ids and the ids of elements it matches.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent availablePlayerAction { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent)GetComponent(27); } }
    public bool hasAvailablePlayerAction { get { return HasComponent(27); } }

    /// <summary>
    /// Stores all three fields as passed; the element-id array is neither checked for null nor for
    /// being empty, and the target ids are not validated against any entity.
    /// </summary>
    public void AddAvailablePlayerAction(int newPrimaryTargetId, int newSecondaryTargetId, int[] newMatchedElementIds) 
    {
        var index = 27;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent));
        component.primaryTargetId = newPrimaryTargetId;
        component.secondaryTargetId = newSecondaryTargetId;
        component.matchedElementIds = newMatchedElementIds;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three values are overwritten together, so updating only the matched ids still requires
    /// passing both target ids again.
    /// </summary>
    public void ReplaceAvailablePlayerAction(int newPrimaryTargetId, int newSecondaryTargetId, int[] newMatchedElementIds) 
    {
        var index = 27;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent));
        component.primaryTargetId = newPrimaryTargetId;
        component.secondaryTargetId = newSecondaryTargetId;
        component.matchedElementIds = newMatchedElementIds;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Clears slot 27; the slot must be filled, or Entitas throws.
    /// </summary>
    public void RemoveAvailablePlayerAction() 
    {
        RemoveComponent(27);
    }


    /// <summary>
    /// Marker on slot 9 using bombComboComponent as fallback; setting false on an entity without it
    /// does nothing.
    /// </summary>
    public bool isBombCombo
    {
        get { return HasComponent(9); }
        set
        {
            if (value != isBombCombo)
            {
                var index = 9;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : bombComboComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 41. Setting true adds a pooled or shared instance once, and repeated true
    /// assignments leave the single component in place.
    /// </summary>
    public bool isBonusActivationGameStateIntent
    {
        get { return HasComponent(41); }
        set
        {
            if (value != isBonusActivationGameStateIntent)
            {
                var index = 41;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : bonusActivationGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 42 is separate from slot 41, so the intent and locked markers can be on or off
    /// independently of each other.
    /// </summary>
    public bool isBonusActivationGameStateLocked
    {
        get { return HasComponent(42); }
        set
        {
            if (value != isBonusActivationGameStateLocked)
            {
                var index = 42;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : bonusActivationGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 77; its fallback field is declared with the type BonusActivationLocked rather
    /// than a name ending in Component.
    /// </summary>
    public bool isBonusActivationLocked
    {
        get { return HasComponent(77); }
        set
        {
            if (value != isBonusActivationLocked)
            {
                var index = 77;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : bonusActivationLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 7 holds a coin amount with a position; read only while hasBonusCoins is true.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent bonusCoins { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent)GetComponent(7); } }
    public bool hasBonusCoins { get { return HasComponent(7); } }

    /// <summary>
    /// Stores the coin amount and the position as given. Zero or negative amounts are not rejected
    /// here.
    /// </summary>
    public void AddBonusCoins(int newCoins, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent));
        component.coins = newCoins;
        component.position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: replacing 5 coins at position P with 8 coins at P attaches a new component holding
    /// 8. The old one returns to the pool, which is why readers should not keep the previous
    /// instance.
    /// </summary>
    public void ReplaceBonusCoins(int newCoins, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 7;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent));
        component.coins = newCoins;
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveBonusCoins() 
    {
        RemoveComponent(7);
    }


    /// <summary>
    /// Slot 28 holds a combo type; the bonus is identified only by that type.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent bonus { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent)GetComponent(28); } }
    public bool hasBonus { get { return HasComponent(28); } }

    /// <summary>
    /// Slot 28 must be empty; a second bonus type on the same entity has to go through
    /// ReplaceBonus.
    /// </summary>
    public void AddBonus(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType newType) 
    {
        var index = 28;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent));
        component.type = newType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Switches the stored combo type while raising one replaced event rather than a removed and
    /// added pair.
    /// </summary>
    public void ReplaceBonus(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType newType) 
    {
        var index = 28;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent));
        component.type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveBonus() 
    {
        RemoveComponent(28);
    }


    /// <summary>
    /// Marker on slot 43; boosterActivatingGameStateIntentComponent is attached only when the pool
    /// for that slot is empty.
    /// </summary>
    public bool isBoosterActivatingGameStateIntent
    {
        get { return HasComponent(43); }
        set
        {
            if (value != isBoosterActivatingGameStateIntent)
            {
                var index = 43;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : boosterActivatingGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 44, independent of slot 43 even though the two names pair up.
    /// </summary>
    public bool isBoosterActivatingGameStateLocked
    {
        get { return HasComponent(44); }
        set
        {
            if (value != isBoosterActivatingGameStateLocked)
            {
                var index = 44;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : boosterActivatingGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 33 holds an element type and an activate flag for the element to be built.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent buildElement { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent)GetComponent(33); } }
    public bool hasBuildElement { get { return HasComponent(33); } }

    /// <summary>
    /// Both values are stored unchecked; slot 33 must be empty or the add throws.
    /// </summary>
    public void AddBuildElement(Zalrelor.Sherlock.Game.Model.Gameplay.ElementType newElementType, bool newActivate) 
    {
        var index = 33;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent));
        component.elementType = newElementType;
        component.activate = newActivate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing only the activate flag still needs the current element type passed back in, since
    /// both fields are rewritten.
    /// </summary>
    public void ReplaceBuildElement(Zalrelor.Sherlock.Game.Model.Gameplay.ElementType newElementType, bool newActivate) 
    {
        var index = 33;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent));
        component.elementType = newElementType;
        component.activate = newActivate;
        ReplaceComponent(index, component);
    }

    public void RemoveBuildElement() 
    {
        RemoveComponent(33);
    }


    /// <summary>
    /// Marker on slot 34 with buildLockedComponent as fallback.
    /// </summary>
    public bool isBuildLocked
    {
        get { return HasComponent(34); }
        set
        {
            if (value != isBuildLocked)
            {
                var index = 34;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : buildLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 8 keeps two integers, level and bonus, side by side; the getter exposes both through
    /// one component.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent collectedCoins { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent)GetComponent(8); } }
    public bool hasCollectedCoins { get { return HasComponent(8); } }

    /// <summary>
    /// Stores the two counts as passed without summing or checking them.
    /// </summary>
    public void AddCollectedCoins(int newLevel, int newBonus) 
    {
        var index = 8;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent));
        component.level = newLevel;
        component.bonus = newBonus;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: going from level 10, bonus 3 to level 10, bonus 5 requires passing 10 again,
    /// because both fields are overwritten.
    /// </summary>
    public void ReplaceCollectedCoins(int newLevel, int newBonus) 
    {
        var index = 8;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent));
        component.level = newLevel;
        component.bonus = newBonus;
        ReplaceComponent(index, component);
    }

    public void RemoveCollectedCoins() 
    {
        RemoveComponent(8);
    }


    /// <summary>
    /// Slot 2 holds the element colour value; guard reads with hasColor.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent color { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)GetComponent(2); } }
    public bool hasColor { get { return HasComponent(2); } }

    /// <summary>
    /// Sets the colour once; recolouring an entity that already has one must use ReplaceColor.
    /// </summary>
    public void AddColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue) 
    {
        var index = 2;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Attaches a new colour component and raises the replaced event, or adds one when slot 2 is
    /// empty.
    /// </summary>
    public void ReplaceColor(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ElementColor newValue) 
    {
        var index = 2;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveColor() 
    {
        RemoveComponent(2);
    }


    /// <summary>
    /// Slot 87 holds a probability set object by reference; the getter returns the component
    /// wrapping it.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent colorProbability { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent)GetComponent(87); } }
    public bool hasColorProbability { get { return HasComponent(87); } }

    /// <summary>
    /// Stores the probability set object as passed; the set itself is not inspected or copied by
    /// this method.
    /// </summary>
    public void AddColorProbability(Zalrelor.Sherlock.Support.Random.IProbabilitySet newValue) 
    {
        var index = 87;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in a different set raises the replaced event on slot 87. Mutating the set already
    /// stored raises nothing, since the component is not touched.
    /// </summary>
    public void ReplaceColorProbability(Zalrelor.Sherlock.Support.Random.IProbabilitySet newValue) 
    {
        var index = 87;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveColorProbability() 
    {
        RemoveComponent(87);
    }


    /// <summary>
    /// Marker on slot 15 with conveyorActiveComponent as fallback; a true-to-true assignment
    /// changes nothing.
    /// </summary>
    public bool isConveyorActive
    {
        get { return HasComponent(15); }
        set
        {
            if (value != isConveyorActive)
            {
                var index = 15;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : conveyorActiveComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 78, separate from the conveyor flag on slot 15.
    /// </summary>
    public bool isConveyorStartLocked
    {
        get { return HasComponent(78); }
        set
        {
            if (value != isConveyorStartLocked)
            {
                var index = 78;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : conveyorStartLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 13. Turning it on raises an added event each time it goes from false to true,
    /// but not when it is already true.
    /// </summary>
    public bool isDestroyed
    {
        get { return HasComponent(13); }
        set
        {
            if (value != isDestroyed)
            {
                var index = 13;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : destroyedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 14 is independent of slot 13, so an entity can be both destroyed and destroy-locked.
    /// </summary>
    public bool isDestroyLocked
    {
        get { return HasComponent(14); }
        set
        {
            if (value != isDestroyLocked)
            {
                var index = 14;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : destroyLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 3 with disableAppearAnimationComponent as the fallback instance.
    /// </summary>
    public bool isDisableAppearAnimation
    {
        get { return HasComponent(3); }
        set
        {
            if (value != isDisableAppearAnimation)
            {
                var index = 3;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : disableAppearAnimationComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 10; the fallback is the static dynamiteComboComponent.
    /// </summary>
    public bool isDynamiteCombo
    {
        get { return HasComponent(10); }
        set
        {
            if (value != isDynamiteCombo)
            {
                var index = 10;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : dynamiteComboComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 88; elementReplacedComponent is used only when the slot 88 pool is empty.
    /// </summary>
    public bool isElementReplaced
    {
        get { return HasComponent(88); }
        set
        {
            if (value != isElementReplaced)
            {
                var index = 88;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : elementReplacedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 35 holds explosion shape data: radius, thickness, axis and a whole-field flag; read it
    /// only while hasExplode is true.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent explode { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent)GetComponent(35); } }
    public bool hasExplode { get { return HasComponent(35); } }

    /// <summary>
    /// All four values are stored exactly as passed. Nothing reconciles wholeField with radius, so
    /// a component can say wholeField true and radius 1 together.
    /// </summary>
    public void AddExplode(int newRadius, int newThickness, Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newAxis, bool newWholeField) 
    {
        var index = 35;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent));
        component.radius = newRadius;
        component.thickness = newThickness;
        component.axis = newAxis;
        component.wholeField = newWholeField;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: turning a radius 2 explosion into a whole-field one means passing the radius,
    /// thickness and axis again with newWholeField true, because all four fields are rewritten.
    /// </summary>
    public void ReplaceExplode(int newRadius, int newThickness, Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newAxis, bool newWholeField) 
    {
        var index = 35;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent));
        component.radius = newRadius;
        component.thickness = newThickness;
        component.axis = newAxis;
        component.wholeField = newWholeField;
        ReplaceComponent(index, component);
    }

    public void RemoveExplode() 
    {
        RemoveComponent(35);
    }


    /// <summary>
    /// Marker on slot 6 with explosiveWaveBlockComponent as fallback.
    /// </summary>
    public bool isExplosiveWaveBlock
    {
        get { return HasComponent(6); }
        set
        {
            if (value != isExplosiveWaveBlock)
            {
                var index = 6;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : explosiveWaveBlockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 45; repeated true assignments keep a single component.
    /// </summary>
    public bool isFailedGameStateIntent
    {
        get { return HasComponent(45); }
        set
        {
            if (value != isFailedGameStateIntent)
            {
                var index = 45;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : failedGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 46, set independently of slot 45.
    /// </summary>
    public bool isFailedGameStateLocked
    {
        get { return HasComponent(46); }
        set
        {
            if (value != isFailedGameStateLocked)
            {
                var index = 46;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : failedGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 65 with fieldGenerationIntentComponent as the fallback instance.
    /// </summary>
    public bool isFieldGenerationIntent
    {
        get { return HasComponent(65); }
        set
        {
            if (value != isFieldGenerationIntent)
            {
                var index = 65;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : fieldGenerationIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 47; setting it false removes the component and returns it to that slot's
    /// pool.
    /// </summary>
    public bool isFieldIdleAffect
    {
        get { return HasComponent(47); }
        set
        {
            if (value != isFieldIdleAffect)
            {
                var index = 47;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : fieldIdleAffectComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 48, separate from slot 47 so the two can differ.
    /// </summary>
    public bool isFieldIdleIntent
    {
        get { return HasComponent(48); }
        set
        {
            if (value != isFieldIdleIntent)
            {
                var index = 48;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : fieldIdleIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 36 with fieldStructureChangedComponent as fallback. Setting true when already
    /// true raises no second added event.
    /// </summary>
    public bool isFieldStructureChanged
    {
        get { return HasComponent(36); }
        set
        {
            if (value != isFieldStructureChanged)
            {
                var index = 36;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : fieldStructureChangedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 79; fieldViewActiveLockComponent is attached when the pool has nothing.
    /// </summary>
    public bool isFieldViewActiveLock
    {
        get { return HasComponent(79); }
        set
        {
            if (value != isFieldViewActiveLock)
            {
                var index = 79;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : fieldViewActiveLockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 91 with findAvailablePlayerActionsIntentComponent as fallback.
    /// </summary>
    public bool isFindAvailablePlayerActionsIntent
    {
        get { return HasComponent(91); }
        set
        {
            if (value != isFindAvailablePlayerActionsIntent)
            {
                var index = 91;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : findAvailablePlayerActionsIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 49; unchanged assignments are ignored by the comparison.
    /// </summary>
    public bool isFinishedGameStateIntent
    {
        get { return HasComponent(49); }
        set
        {
            if (value != isFinishedGameStateIntent)
            {
                var index = 49;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : finishedGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 50, independent of slot 49.
    /// </summary>
    public bool isFinishedGameStateLocked
    {
        get { return HasComponent(50); }
        set
        {
            if (value != isFinishedGameStateLocked)
            {
                var index = 50;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : finishedGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 39 holds a finish state together with a leave-game delegate object.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent finishGame { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent)GetComponent(39); } }
    public bool hasFinishGame { get { return HasComponent(39); } }

    /// <summary>
    /// Stores the state and the delegate reference as passed; a null delegate is not rejected here.
    /// </summary>
    public void AddFinishGame(Zalrelor.Sherlock.Game.Controller.Gameplay.GameFinishState newState, Zalrelor.Sherlock.Game.Controller.Gameplay.ILeaveGameDelegate newLeaveGameDelegate) 
    {
        var index = 39;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent));
        component.state = newState;
        component.leaveGameDelegate = newLeaveGameDelegate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both the state and the delegate are rewritten; keeping the old delegate means passing
    /// finishGame.leaveGameDelegate back in.
    /// </summary>
    public void ReplaceFinishGame(Zalrelor.Sherlock.Game.Controller.Gameplay.GameFinishState newState, Zalrelor.Sherlock.Game.Controller.Gameplay.ILeaveGameDelegate newLeaveGameDelegate) 
    {
        var index = 39;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent));
        component.state = newState;
        component.leaveGameDelegate = newLeaveGameDelegate;
        ReplaceComponent(index, component);
    }

    public void RemoveFinishGame() 
    {
        RemoveComponent(39);
    }


    /// <summary>
    /// Slot 40 holds only the finish reason, kept apart from the state in slot 39.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent finishGameReason { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent)GetComponent(40); } }
    public bool hasFinishGameReason { get { return HasComponent(40); } }

    /// <summary>
    /// Sets the reason once; slot 40 must be empty or the add throws.
    /// </summary>
    public void AddFinishGameReason(Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish.FinishGameReason newReason) 
    {
        var index = 40;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent));
        component.reason = newReason;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the reason with a new instance and raises the replaced event, or adds it when none
    /// exists.
    /// </summary>
    public void ReplaceFinishGameReason(Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish.FinishGameReason newReason) 
    {
        var index = 40;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent));
        component.reason = newReason;
        ReplaceComponent(index, component);
    }

    public void RemoveFinishGameReason() 
    {
        RemoveComponent(40);
    }


    /// <summary>
    /// Marker on slot 22 with gameplayPauseComponent as fallback. Assigning the current value
    /// raises no event.
    /// </summary>
    public bool isGameplayPause
    {
        get { return HasComponent(22); }
        set
        {
            if (value != isGameplayPause)
            {
                var index = 22;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : gameplayPauseComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 51 holds the current and previous game states as a pair.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent gameState { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent)GetComponent(51); } }
    public bool hasGameState { get { return HasComponent(51); } }

    /// <summary>
    /// Both values come from the caller; the component does not derive previous from anything
    /// already stored.
    /// </summary>
    public void AddGameState(Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newCurrent, Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newPrevious) 
    {
        var index = 51;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent));
        component.current = newCurrent;
        component.previous = newPrevious;
        AddComponent(index, component);
    }

    /// <summary>
    /// The previous state is not shifted automatically. Example: moving from A to B needs
    /// ReplaceGameState(B, A), passing gameState.current as the second argument, or the old value
    /// is lost.
    /// </summary>
    public void ReplaceGameState(Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newCurrent, Zalrelor.Sherlock.Game.Controller.Gameplay.GameState newPrevious) 
    {
        var index = 51;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent));
        component.current = newCurrent;
        component.previous = newPrevious;
        ReplaceComponent(index, component);
    }

    public void RemoveGameState() 
    {
        RemoveComponent(51);
    }


    /// <summary>
    /// Marker on slot 67 with goalsCompletedComponent as fallback.
    /// </summary>
    public bool isGoalsCompleted
    {
        get { return HasComponent(67); }
        set
        {
            if (value != isGoalsCompleted)
            {
                var index = 67;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : goalsCompletedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 52; it is a separate slot from the plain goals-completed marker on slot 67.
    /// </summary>
    public bool isGoalsCompletedGameStateIntent
    {
        get { return HasComponent(52); }
        set
        {
            if (value != isGoalsCompletedGameStateIntent)
            {
                var index = 52;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : goalsCompletedGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 53, independent of slot 52.
    /// </summary>
    public bool isGoalsCompletedGameStateLocked
    {
        get { return HasComponent(53); }
        set
        {
            if (value != isGoalsCompletedGameStateLocked)
            {
                var index = 53;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : goalsCompletedGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 66 holds the goal list object; the getter returns the component wrapping it.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent goals { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent)GetComponent(66); } }
    public bool hasGoals { get { return HasComponent(66); } }

    /// <summary>
    /// Stores the list object as passed; items added to that list later are not reported as a
    /// component change.
    /// </summary>
    public void AddGoals(Zalrelor.Sherlock.Game.Model.IModelList<Zalrelor.Sherlock.Game.Model.Goal.IGoal> newCurrent) 
    {
        var index = 66;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent));
        component.current = newCurrent;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing a different list raises the replaced event; passing the same list re-wraps it and
    /// still raises one.
    /// </summary>
    public void ReplaceGoals(Zalrelor.Sherlock.Game.Model.IModelList<Zalrelor.Sherlock.Game.Model.Goal.IGoal> newCurrent) 
    {
        var index = 66;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent));
        component.current = newCurrent;
        ReplaceComponent(index, component);
    }

    public void RemoveGoals() 
    {
        RemoveComponent(66);
    }


    /// <summary>
    /// Marker on slot 68 with hintAnimationIntentComponent as fallback.
    /// </summary>
    public bool isHintAnimationIntent
    {
        get { return HasComponent(68); }
        set
        {
            if (value != isHintAnimationIntent)
            {
                var index = 68;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : hintAnimationIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 69; hintDisplayLockedComponent is used when the pool is empty.
    /// </summary>
    public bool isHintDisplayLocked
    {
        get { return HasComponent(69); }
        set
        {
            if (value != isHintDisplayLocked)
            {
                var index = 69;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : hintDisplayLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 70 holds the position of a hit that has been applied.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent hitApplied { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent)GetComponent(70); } }
    public bool hasHitApplied { get { return HasComponent(70); } }

    /// <summary>
    /// Stores the position as given; slot 70 must be empty beforehand.
    /// </summary>
    public void AddHitApplied(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 70;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceHitApplied(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 70;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveHitApplied() 
    {
        RemoveComponent(70);
    }


    /// <summary>
    /// Slot 71 holds a hit position as an intent, separate from slot 70, so an entity can hold both
    /// at once.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent hitIntent { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent)GetComponent(71); } }
    public bool hasHitIntent { get { return HasComponent(71); } }

    /// <summary>
    /// Sets the intent position once; later positions go through ReplaceHitIntent.
    /// </summary>
    public void AddHitIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 71;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Moving the intent to a new position raises one replaced event rather than a removed and
    /// added pair.
    /// </summary>
    public void ReplaceHitIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) 
    {
        var index = 71;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveHitIntent() 
    {
        RemoveComponent(71);
    }


    /// <summary>
    /// Slot 24 holds the integer id; guard reads with hasId since the base getter throws on an
    /// empty slot.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent id { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)GetComponent(24); } }
    public bool hasId { get { return HasComponent(24); } }

    /// <summary>
    /// Stores the id as given; nothing here checks that it is unique among entities.
    /// </summary>
    public void AddId(int newValue) 
    {
        var index = 24;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the id replaces the component, so anything indexing entities by this slot sees a
    /// replaced event.
    /// </summary>
    public void ReplaceId(int newValue) 
    {
        var index = 24;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveId() 
    {
        RemoveComponent(24);
    }


    /// <summary>
    /// Marker on slot 73 with intentProcessedComponent as fallback.
    /// </summary>
    public bool isIntentProcessed
    {
        get { return HasComponent(73); }
        set
        {
            if (value != isIntentProcessed)
            {
                var index = 73;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : intentProcessedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 54; true-to-true assignments do nothing.
    /// </summary>
    public bool isLeaveGameStateIntent
    {
        get { return HasComponent(54); }
        set
        {
            if (value != isLeaveGameStateIntent)
            {
                var index = 54;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : leaveGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 55, set independently of slot 54.
    /// </summary>
    public bool isLeaveGameStateIntentLocked
    {
        get { return HasComponent(55); }
        set
        {
            if (value != isLeaveGameStateIntentLocked)
            {
                var index = 55;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : leaveGameStateIntentLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 74 holds a single integer value; read only while hasLevel is true.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent level { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent)GetComponent(74); } }
    public bool hasLevel { get { return HasComponent(74); } }

    /// <summary>
    /// Stores the value as given without range checks.
    /// </summary>
    public void AddLevel(int newValue) 
    {
        var index = 74;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevel(int newValue) 
    {
        var index = 74;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() 
    {
        RemoveComponent(74);
    }


    /// <summary>
    /// Slot 56 holds a show task object for the level goals window.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent levelGoalsWindowOpened { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent)GetComponent(56); } }
    public bool hasLevelGoalsWindowOpened { get { return HasComponent(56); } }

    /// <summary>
    /// Stores the task reference as passed; slot 56 must be empty beforehand.
    /// </summary>
    public void AddLevelGoalsWindowOpened(Zalrelor.Sherlock.Game.Controller.Gameplay.IShowLevelGoalsWindowTask newShowTask) 
    {
        var index = 56;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent));
        component.showTask = newShowTask;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing swaps the stored task for a new one and raises the replaced event.
    /// </summary>
    public void ReplaceLevelGoalsWindowOpened(Zalrelor.Sherlock.Game.Controller.Gameplay.IShowLevelGoalsWindowTask newShowTask) 
    {
        var index = 56;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent));
        component.showTask = newShowTask;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelGoalsWindowOpened() 
    {
        RemoveComponent(56);
    }


    /// <summary>
    /// Marker on slot 75 with lightningFlyComponent as fallback.
    /// </summary>
    public bool isLightningFly
    {
        get { return HasComponent(75); }
        set
        {
            if (value != isLightningFly)
            {
                var index = 75;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : lightningFlyComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 17; ligtningBuildComponent is attached when that slot's pool is empty.
    /// </summary>
    public bool isLigtningBuild
    {
        get { return HasComponent(17); }
        set
        {
            if (value != isLigtningBuild)
            {
                var index = 17;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : ligtningBuildComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 11 holds the axis along which a line combo takes effect.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent lineCombo { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)GetComponent(11); } }
    public bool hasLineCombo { get { return HasComponent(11); } }

    /// <summary>
    /// Sets the axis once; slot 11 must be empty or the add throws.
    /// </summary>
    public void AddLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis) 
    {
        var index = 11;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent));
        component.effectAxis = newEffectAxis;
        AddComponent(index, component);
    }

    /// <summary>
    /// Switching axis replaces the component with a new instance and raises the replaced event.
    /// </summary>
    public void ReplaceLineCombo(Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Axis2D newEffectAxis) 
    {
        var index = 11;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent));
        component.effectAxis = newEffectAxis;
        ReplaceComponent(index, component);
    }

    public void RemoveLineCombo() 
    {
        RemoveComponent(11);
    }


    /// <summary>
    /// Slot 83 holds four move counters together: count, added, activated and out-of-moves.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent movesState { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent)GetComponent(83); } }
    public bool hasMovesState { get { return HasComponent(83); } }

    /// <summary>
    /// All four counters are stored exactly as passed. This method does not relate them to one
    /// another, e.g. addedCount is not folded into count.
    /// </summary>
    public void AddMovesState(int newCount, int newAddedCount, int newActivatedCount, int newOutOfMovesCount) 
    {
        var index = 83;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent));
        component.count = newCount;
        component.addedCount = newAddedCount;
        component.activatedCount = newActivatedCount;
        component.outOfMovesCount = newOutOfMovesCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every counter is rewritten on each call. Example: to raise only activatedCount from 2 to 3,
    /// read the other three from movesState and pass them back unchanged with 3.
    /// </summary>
    public void ReplaceMovesState(int newCount, int newAddedCount, int newActivatedCount, int newOutOfMovesCount) 
    {
        var index = 83;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent));
        component.count = newCount;
        component.addedCount = newAddedCount;
        component.activatedCount = newActivatedCount;
        component.outOfMovesCount = newOutOfMovesCount;
        ReplaceComponent(index, component);
    }

    public void RemoveMovesState() 
    {
        RemoveComponent(83);
    }


    /// <summary>
    /// Slot 84 holds a single out-of-moves state value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent outOfMoves { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent)GetComponent(84); } }
    public bool hasOutOfMoves { get { return HasComponent(84); } }

    /// <summary>
    /// Sets the state once; further changes must use ReplaceOutOfMoves.
    /// </summary>
    public void AddOutOfMoves(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesState newState) 
    {
        var index = 84;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent));
        component.state = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each state change raises one replaced event on slot 84, and the earlier instance goes back
    /// to the pool.
    /// </summary>
    public void ReplaceOutOfMoves(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesState newState) 
    {
        var index = 84;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent));
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveOutOfMoves() 
    {
        RemoveComponent(84);
    }


    /// <summary>
    /// Marker on slot 57 with outOfMovesGameStateIntentComponent as fallback.
    /// </summary>
    public bool isOutOfMovesGameStateIntent
    {
        get { return HasComponent(57); }
        set
        {
            if (value != isOutOfMovesGameStateIntent)
            {
                var index = 57;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : outOfMovesGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 58, separate from slot 57.
    /// </summary>
    public bool isOutOfMovesGameStateLocked
    {
        get { return HasComponent(58); }
        set
        {
            if (value != isOutOfMovesGameStateLocked)
            {
                var index = 58;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : outOfMovesGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 85; outOfMovesLockedComponent is used when the pool is empty.
    /// </summary>
    public bool isOutOfMovesLocked
    {
        get { return HasComponent(85); }
        set
        {
            if (value != isOutOfMovesLocked)
            {
                var index = 85;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : outOfMovesLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 30 holds a combo count for the passive bombs booster.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent passiveBoosterBombs { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent)GetComponent(30); } }
    public bool hasPassiveBoosterBombs { get { return HasComponent(30); } }

    /// <summary>
    /// Stores the combo count as given; zero is accepted.
    /// </summary>
    public void AddPassiveBoosterBombs(int newComboCount) 
    {
        var index = 30;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent));
        component.comboCount = newComboCount;
        AddComponent(index, component);
    }

    public void ReplacePassiveBoosterBombs(int newComboCount) 
    {
        var index = 30;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent));
        component.comboCount = newComboCount;
        ReplaceComponent(index, component);
    }

    public void RemovePassiveBoosterBombs() 
    {
        RemoveComponent(30);
    }


    /// <summary>
    /// Slot 31 holds a moves count for the passive moves booster, independent of slot 30.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent passiveBoosterMoves { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent)GetComponent(31); } }
    public bool hasPassiveBoosterMoves { get { return HasComponent(31); } }

    /// <summary>
    /// Stores the moves count unchecked; slot 31 must be empty first.
    /// </summary>
    public void AddPassiveBoosterMoves(int newMovesCount) 
    {
        var index = 31;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent));
        component.movesCount = newMovesCount;
        AddComponent(index, component);
    }

    public void ReplacePassiveBoosterMoves(int newMovesCount) 
    {
        var index = 31;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent));
        component.movesCount = newMovesCount;
        ReplaceComponent(index, component);
    }

    public void RemovePassiveBoosterMoves() 
    {
        RemoveComponent(31);
    }


    /// <summary>
    /// Marker on slot 32 with passiveBoosterRainbowComponent as fallback.
    /// </summary>
    public bool isPassiveBoosterRainbow
    {
        get { return HasComponent(32); }
        set
        {
            if (value != isPassiveBoosterRainbow)
            {
                var index = 32;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : passiveBoosterRainbowComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 59; unchanged assignments skip the add and the remove.
    /// </summary>
    public bool isPassiveBoostersGameStateIntent
    {
        get { return HasComponent(59); }
        set
        {
            if (value != isPassiveBoostersGameStateIntent)
            {
                var index = 59;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : passiveBoostersGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 60, independent of slot 59.
    /// </summary>
    public bool isPassiveBoostersGameStateLocked
    {
        get { return HasComponent(60); }
        set
        {
            if (value != isPassiveBoostersGameStateLocked)
            {
                var index = 60;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : passiveBoostersGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 86 holds one player action filter value.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent playerActionFilter { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent)GetComponent(86); } }
    public bool hasPlayerActionFilter { get { return HasComponent(86); } }

    /// <summary>
    /// Sets the filter once; changing it later goes through ReplacePlayerActionFilter.
    /// </summary>
    public void AddPlayerActionFilter(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilter newFilter) 
    {
        var index = 86;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent));
        component.filter = newFilter;
        AddComponent(index, component);
    }

    /// <summary>
    /// Raises a replaced event on slot 86 even when the new filter equals the old one.
    /// </summary>
    public void ReplacePlayerActionFilter(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilter newFilter) 
    {
        var index = 86;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent));
        component.filter = newFilter;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerActionFilter() 
    {
        RemoveComponent(86);
    }


    /// <summary>
    /// Marker on slot 61 with playingGameStateIntentComponent as fallback.
    /// </summary>
    public bool isPlayingGameStateIntent
    {
        get { return HasComponent(61); }
        set
        {
            if (value != isPlayingGameStateIntent)
            {
                var index = 61;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : playingGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 62, separate from slot 61.
    /// </summary>
    public bool isPlayingGameStateLocked
    {
        get { return HasComponent(62); }
        set
        {
            if (value != isPlayingGameStateLocked)
            {
                var index = 62;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : playingGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 92; positionChangesTemporaryComponent is used when the pool is empty.
    /// </summary>
    public bool isPositionChangesTemporary
    {
        get { return HasComponent(92); }
        set
        {
            if (value != isPositionChangesTemporary)
            {
                var index = 92;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : positionChangesTemporaryComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 72 with radialExplosionWaveComponent as fallback.
    /// </summary>
    public bool isRadialExplosionWave
    {
        get { return HasComponent(72); }
        set
        {
            if (value != isRadialExplosionWave)
            {
                var index = 72;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : radialExplosionWaveComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 16 holds a centre position and a hit radius for a radial hit.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent radialHit { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent)GetComponent(16); } }
    public bool hasRadialHit { get { return HasComponent(16); } }

    /// <summary>
    /// Stores the centre and the radius as passed; slot 16 must be empty beforehand.
    /// </summary>
    public void AddRadialHit(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newCenter, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitRadius newRadius) 
    {
        var index = 16;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent));
        component.center = newCenter;
        component.radius = newRadius;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both centre and radius are rewritten, so moving the centre alone still needs
    /// radialHit.radius passed back in.
    /// </summary>
    public void ReplaceRadialHit(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newCenter, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.HitRadius newRadius) 
    {
        var index = 16;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent));
        component.center = newCenter;
        component.radius = newRadius;
        ReplaceComponent(index, component);
    }

    public void RemoveRadialHit() 
    {
        RemoveComponent(16);
    }


    /// <summary>
    /// Marker on slot 12 with rainbowComboComponent as fallback.
    /// </summary>
    public bool isRainbowCombo
    {
        get { return HasComponent(12); }
        set
        {
            if (value != isRainbowCombo)
            {
                var index = 12;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : rainbowComboComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 63; repeated true assignments keep one component.
    /// </summary>
    public bool isReadyGameStateIntent
    {
        get { return HasComponent(63); }
        set
        {
            if (value != isReadyGameStateIntent)
            {
                var index = 63;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : readyGameStateIntentComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 64, independent of slot 63.
    /// </summary>
    public bool isReadyGameStateLocked
    {
        get { return HasComponent(64); }
        set
        {
            if (value != isReadyGameStateLocked)
            {
                var index = 64;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : readyGameStateLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 89; replaceElementComponent is used when that slot's pool is empty.
    /// </summary>
    public bool isReplaceElement
    {
        get { return HasComponent(89); }
        set
        {
            if (value != isReplaceElement)
            {
                var index = 89;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : replaceElementComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 90, separate from slot 89.
    /// </summary>
    public bool isReplaceElementLocked
    {
        get { return HasComponent(90); }
        set
        {
            if (value != isReplaceElementLocked)
            {
                var index = 90;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : replaceElementLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 18 holds the kind of target to be selected.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent selectTarget { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent)GetComponent(18); } }
    public bool hasSelectTarget { get { return HasComponent(18); } }

    /// <summary>
    /// Sets the selection type once; slot 18 must be empty or Entitas throws.
    /// </summary>
    public void AddSelectTarget(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetType newType) 
    {
        var index = 18;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent));
        component.type = newType;
        AddComponent(index, component);
    }

    public void ReplaceSelectTarget(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetType newType) 
    {
        var index = 18;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent));
        component.type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectTarget() 
    {
        RemoveComponent(18);
    }


    /// <summary>
    /// Marker on slot 19 with selectTargetLockedComponent as fallback.
    /// </summary>
    public bool isSelectTargetLocked
    {
        get { return HasComponent(19); }
        set
        {
            if (value != isSelectTargetLocked)
            {
                var index = 19;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : selectTargetLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 37; showFieldLockedComponent is attached when the pool is empty.
    /// </summary>
    public bool isShowFieldLocked
    {
        get { return HasComponent(37); }
        set
        {
            if (value != isShowFieldLocked)
            {
                var index = 37;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : showFieldLockedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 93 with shuffleComponent as fallback.
    /// </summary>
    public bool isShuffle
    {
        get { return HasComponent(93); }
        set
        {
            if (value != isShuffle)
            {
                var index = 93;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : shuffleComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 20 holds only the integer id of a source entity, not a reference to it.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent source { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent)GetComponent(20); } }
    public bool hasSource { get { return HasComponent(20); } }

    /// <summary>
    /// Stores the id unchecked; slot 20 must be empty beforehand.
    /// </summary>
    public void AddSource(int newEntityId) 
    {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent));
        component.entityId = newEntityId;
        AddComponent(index, component);
    }

    public void ReplaceSource(int newEntityId) 
    {
        var index = 20;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent));
        component.entityId = newEntityId;
        ReplaceComponent(index, component);
    }

    public void RemoveSource() 
    {
        RemoveComponent(20);
    }


    /// <summary>
    /// Marker on slot 23 with stateProcessedComponent as fallback; setting false removes it and
    /// returns it to the pool.
    /// </summary>
    public bool isStateProcessed
    {
        get { return HasComponent(23); }
        set
        {
            if (value != isStateProcessed)
            {
                var index = 23;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : stateProcessedComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 21 holds the integer id of a target entity, kept separate from the source id in slot
    /// 20.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent target { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)GetComponent(21); } }
    public bool hasTarget { get { return HasComponent(21); } }

    /// <summary>
    /// Stores the target id as given; nothing checks it against the source id, so both may be
    /// equal.
    /// </summary>
    public void AddTarget(int newEntityId) 
    {
        var index = 21;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent));
        component.entityId = newEntityId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Retargeting raises one replaced event on slot 21 rather than a removed and added pair.
    /// </summary>
    public void ReplaceTarget(int newEntityId) 
    {
        var index = 21;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent));
        component.entityId = newEntityId;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget() 
    {
        RemoveComponent(21);
    }


    /// <summary>
    /// Slot 94 holds a single flag saying whether a tutorial step is in progress.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent tutorial { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent)GetComponent(94); } }
    public bool hasTutorial { get { return HasComponent(94); } }

    /// <summary>
    /// Because the data is a field inside a component, having the component with false differs from
    /// not having it at all; hasTutorial reports only presence.
    /// </summary>
    public void AddTutorial(bool newIsStepInProgress) 
    {
        var index = 94;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent));
        component.isStepInProgress = newIsStepInProgress;
        AddComponent(index, component);
    }

    /// <summary>
    /// Flipping isStepInProgress needs Replace; the Add overload throws when slot 94 already holds
    /// a tutorial component.
    /// </summary>
    public void ReplaceTutorial(bool newIsStepInProgress) 
    {
        var index = 94;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent));
        component.isStepInProgress = newIsStepInProgress;
        ReplaceComponent(index, component);
    }

    public void RemoveTutorial() 
    {
        RemoveComponent(94);
    }


    /// <summary>
    /// Marker on slot 95 with tutorialLockComponent as fallback.
    /// </summary>
    public bool isTutorialLock
    {
        get { return HasComponent(95); }
        set
        {
            if (value != isTutorialLock)
            {
                var index = 95;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : tutorialLockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 80; uILevelCompletionLockComponent is attached when that slot's pool is
    /// empty.
    /// </summary>
    public bool isUILevelCompletionLock
    {
        get { return HasComponent(80); }
        set
        {
            if (value != isUILevelCompletionLock)
            {
                var index = 80;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : uILevelCompletionLockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker on slot 38 with waitShowFieldLockComponent as fallback.
    /// </summary>
    public bool isWaitShowFieldLock
    {
        get { return HasComponent(38); }
        set
        {
            if (value != isWaitShowFieldLock)
            {
                var index = 38;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : waitShowFieldLockComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Static fallback instances for the marker properties, one per marker type, created once for
    /// the class and shared by all entities. A marker setter attaches one only when the pool for
    /// its slot is empty, and after removal that instance can sit in a pool and be popped again.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Accumulate.AccumulateActivationComponent accumulateActivationComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Accumulate.AccumulateActivationComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.AnimationFieldFallLockComponent animationFieldFallLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.AnimationFieldFallLockComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent animationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.BombComboComponent bombComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.BombComboComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateIntentComponent bonusActivationGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateLockedComponent bonusActivationGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.BonusActivationLocked bonusActivationLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.BonusActivationLocked();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateIntentComponent boosterActivatingGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateLockedComponent boosterActivatingGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildLockedComponent buildLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorActiveComponent conveyorActiveComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorActiveComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.ConveyorStartLockedComponent conveyorStartLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.ConveyorStartLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent destroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyLockedComponent destroyLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation.DisableAppearAnimationComponent disableAppearAnimationComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation.DisableAppearAnimationComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.DynamiteComboComponent dynamiteComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.DynamiteComboComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ElementReplacedComponent elementReplacedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ElementReplacedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block.ExplosiveWaveBlockComponent explosiveWaveBlockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block.ExplosiveWaveBlockComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateIntentComponent failedGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateLockedComponent failedGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Generation.FieldGenerationIntentComponent fieldGenerationIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Generation.FieldGenerationIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleAffectComponent fieldIdleAffectComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleAffectComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleIntentComponent fieldIdleIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.FieldStructureChangedComponent fieldStructureChangedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.FieldStructureChangedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.FieldViewActiveLockComponent fieldViewActiveLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.FieldViewActiveLockComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.FindAvailablePlayerActionsIntentComponent findAvailablePlayerActionsIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.FindAvailablePlayerActionsIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateIntentComponent finishedGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateLockedComponent finishedGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.GameplayPauseComponent gameplayPauseComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.GameplayPauseComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.GoalsCompletedComponent goalsCompletedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.GoalsCompletedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateIntentComponent goalsCompletedGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateLockedComponent goalsCompletedGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintAnimationIntentComponent hintAnimationIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintAnimationIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintDisplayLockedComponent hintDisplayLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintDisplayLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.IntentProcessedComponent intentProcessedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.IntentProcessedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentComponent leaveGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentLockedComponent leaveGameStateIntentLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lightning.LightningFlyComponent lightningFlyComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lightning.LightningFlyComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LigtningBuildComponent ligtningBuildComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LigtningBuildComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateIntentComponent outOfMovesGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateLockedComponent outOfMovesGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesLockedComponent outOfMovesLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterRainbowComponent passiveBoosterRainbowComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterRainbowComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateIntentComponent passiveBoostersGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateLockedComponent passiveBoostersGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateIntentComponent playingGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateLockedComponent playingGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.PositionChangesTemporaryComponent positionChangesTemporaryComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.PositionChangesTemporaryComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.RadialExplosionWaveComponent radialExplosionWaveComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.RadialExplosionWaveComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.RainbowComboComponent rainbowComboComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.RainbowComboComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateIntentComponent readyGameStateIntentComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateIntentComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateLockedComponent readyGameStateLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementComponent replaceElementComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementLockedComponent replaceElementLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetLockedComponent selectTargetLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.ShowFieldLockedComponent showFieldLockedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.ShowFieldLockedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.ShuffleComponent shuffleComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.ShuffleComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.StateProcessedComponent stateProcessedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.StateProcessedComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialLockComponent tutorialLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialLockComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.UILevelCompletionLockComponent uILevelCompletionLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.UILevelCompletionLockComponent();
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.WaitShowFieldLockComponent waitShowFieldLockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.WaitShowFieldLockComponent();
}
