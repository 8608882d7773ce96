/*
 * Provides generated Entitas accessors for the six Animation components, each bound to a fixed
 * index from 0 to 5. Data components get a getter, a has-check and Add, Replace and Remove
 * methods. Add and Replace take an instance from CreateComponent, fill every field and then attach
 * it. The two flag components are toggled through bool properties, which reuse a pooled instance
 * or fall back to one shared static instance.
 */
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The Animation context's entity: for each component of AnimationComponentsLookup, at its index, the
/// component property with has/Add/Replace/Remove, or an is-property for a flag component.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class AnimationEntity : Entitas.Entity, IDestroyedEntity, IIdEntity
{
}

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Entitas GetComponent throws when the entity lacks index 0, so check hasAnimation before
    /// reading.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent animation { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent)GetComponent(0); } }
    public bool hasAnimation { get { return HasComponent(0); } }

    /// <summary>
    /// AddComponent throws if the entity already has an animation; use ReplaceAnimation to
    /// overwrite. The three int arrays are stored by reference, so later changes the caller makes
    /// to them show up in the component.
    /// </summary>
    public void AddAnimation(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newId, Zalrelor.Sherlock.Game.View.Animation.IAnimation newValue, int[] newGameEntityIds, bool newUseStandardLock, int[] newStateEntityIds, int[] newViewEntityIds) {
        var index = 0;
        // CreateComponent pops a pooled instance when one exists, so every field is written below
        // to clear values left over from an earlier use.
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent));
        component.id = newId;
        component.value = newValue;
        component.gameEntityIds = newGameEntityIds;
        component.useStandardLock = newUseStandardLock;
        component.stateEntityIds = newStateEntityIds;
        component.viewEntityIds = newViewEntityIds;
        AddComponent(index, component);
    }

    public void ReplaceAnimation(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newId, Zalrelor.Sherlock.Game.View.Animation.IAnimation newValue, int[] newGameEntityIds, bool newUseStandardLock, int[] newStateEntityIds, int[] newViewEntityIds) {
        var index = 0;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.AnimationComponent));
        component.id = newId;
        component.value = newValue;
        component.gameEntityIds = newGameEntityIds;
        component.useStandardLock = newUseStandardLock;
        component.stateEntityIds = newStateEntityIds;
        component.viewEntityIds = newViewEntityIds;
        // Unlike AddComponent, ReplaceComponent also works when the component is missing and adds
        // it in that case.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if no animation component is present.
    /// </summary>
    public void RemoveAnimation() {
        RemoveComponent(0);
    }
}

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Index 1 holds the objects to destroy along with the animation; the array is kept by
    /// reference.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent destroyOnAnimationComplete { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent)GetComponent(1); } }
    public bool hasDestroyOnAnimationComplete { get { return HasComponent(1); } }

    public void AddDestroyOnAnimationComplete(object[] newGameObjects) {
        var index = 1;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent));
        component.gameObjects = newGameObjects;
        AddComponent(index, component);
    }

    public void ReplaceDestroyOnAnimationComplete(object[] newGameObjects) {
        var index = 1;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.DestroyOnAnimationCompleteComponent));
        component.gameObjects = newGameObjects;
        ReplaceComponent(index, component);
    }

    public void RemoveDestroyOnAnimationComplete() {
        RemoveComponent(1);
    }
}

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Flag components carry no fields, so this one static instance can stand for the flag on every
    /// entity whenever the pool is empty.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.EarlyUnlockComponent earlyUnlockComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.EarlyUnlockComponent();

    public bool isEarlyUnlock {
        get { return HasComponent(2); }
        set {
            // Setting the current value again does nothing. This keeps AddComponent from throwing
            // on a second true and RemoveComponent from throwing on a second false.
            if (value != isEarlyUnlock) {
                var index = 2;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is preferred. Either choice is interchangeable because the
                    // component holds no data.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : earlyUnlockComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Index 3 holds the radial explosion's delay animation, source id and position; read it only
    /// after checking hasRadialExplosionAnimationParam.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent radialExplosionAnimationParam { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent)GetComponent(3); } }
    public bool hasRadialExplosionAnimationParam { get { return HasComponent(3); } }

    /// <summary>
    /// Throws if the parameters are already present; the delay animation is stored by reference.
    /// </summary>
    public void AddRadialExplosionAnimationParam(Zalrelor.Sherlock.Game.View.Animation.IAnimation newDelay, int newSourceId, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 3;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent));
        component.delay = newDelay;
        component.sourceId = newSourceId;
        component.position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the parameters when missing, otherwise swaps in the freshly filled instance.
    /// </summary>
    public void ReplaceRadialExplosionAnimationParam(Zalrelor.Sherlock.Game.View.Animation.IAnimation newDelay, int newSourceId, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position newPosition) {
        var index = 3;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent));
        component.delay = newDelay;
        component.sourceId = newSourceId;
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveRadialExplosionAnimationParam() {
        RemoveComponent(3);
    }
}

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Index 4 is the destroyed flag; like isEarlyUnlock, it falls back to a shared static instance
    /// when the pool is empty.
    /// </summary>
    static readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent destroyedComponent = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent();

    public bool isDestroyed {
        get { return HasComponent(4); }
        set {
            if (value != isDestroyed) {
                var index = 4;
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

public sealed partial class AnimationEntity
{
    /// <summary>
    /// Index 5 is the last of the six slots; reading it without an id throws.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent id { get { return (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)GetComponent(5); } }
    public bool hasId { get { return HasComponent(5); } }

    /// <summary>
    /// Throws if an id is present, while ReplaceId sets the value on an entity with or without one.
    /// </summary>
    public void AddId(int newValue) {
        var index = 5;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceId(int newValue) {
        var index = 5;
        var component = (Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)CreateComponent(index, typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the entity has no id.
    /// </summary>
    public void RemoveId() {
        RemoveComponent(5);
    }
}
