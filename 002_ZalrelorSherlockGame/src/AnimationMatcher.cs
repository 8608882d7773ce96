/*
 * Provides matchers that pick out animation entities by their components, for use in groups and
 * systems over the animation context. AllOf and AnyOf pass straight through to the library's
 * Matcher<AnimationEntity>. Each named property lazily builds a single-component AllOf matcher the
 * first time it is read. It keeps that matcher in its static field, so every later read returns
 * the same instance.
 */
using Entitas;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public sealed class AnimationMatcher {

    /// <summary>
    /// An entity matches only if it holds every listed component index, while AnyOf below needs
    /// just one of them.
    /// </summary>
    public static IAllOfMatcher<AnimationEntity> AllOf(params int[] indices) {
        return Matcher<AnimationEntity>.AllOf(indices);
    }
    
    /// <summary>
    /// Combines existing matchers into one, so that, for example, AllOf(Animation, Id) matches only
    /// entities holding both components.
    /// </summary>
    public static IAllOfMatcher<AnimationEntity> AllOf(params IMatcher<AnimationEntity>[] matchers) {
        return Matcher<AnimationEntity>.AllOf(matchers);
    }
    
    public static IAnyOfMatcher<AnimationEntity> AnyOf(params int[] indices) {
        return Matcher<AnimationEntity>.AnyOf(indices);
    }
    
    public static IAnyOfMatcher<AnimationEntity> AnyOf(params IMatcher<AnimationEntity>[] matchers) {
        return Matcher<AnimationEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Cache for the Animation property. It stays null until that property is first read.
    /// </summary>
    static IMatcher<AnimationEntity> _matcherAnimation;

    public static IMatcher<AnimationEntity> Animation {
        get {
            if (_matcherAnimation == null) {
                // The cast to the concrete Matcher type is needed to set componentNames, which
                // lets the matcher's text form show component names instead of bare indices.
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(0);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherAnimation = matcher;
            }

            return _matcherAnimation;
        }
    }

    static IMatcher<AnimationEntity> _matcherDestroyed;

    public static IMatcher<AnimationEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                // Each property passes a different single index, so each of these matchers
                // requires exactly one component. The getters differ only in that index and in
                // their cache field.
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(4);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static IMatcher<AnimationEntity> _matcherDestroyOnAnimationComplete;

    public static IMatcher<AnimationEntity> DestroyOnAnimationComplete {
        get {
            if (_matcherDestroyOnAnimationComplete == null) {
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(1);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherDestroyOnAnimationComplete = matcher;
            }

            return _matcherDestroyOnAnimationComplete;
        }
    }

    static IMatcher<AnimationEntity> _matcherEarlyUnlock;

    public static IMatcher<AnimationEntity> EarlyUnlock {
        get {
            if (_matcherEarlyUnlock == null) {
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(2);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherEarlyUnlock = matcher;
            }

            return _matcherEarlyUnlock;
        }
    }

    static IMatcher<AnimationEntity> _matcherId;

    public static IMatcher<AnimationEntity> Id {
        get {
            if (_matcherId == null) {
                // This matcher defines the group behind the animation context's Id primary index,
                // which is built in Contexts.
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(5);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherId = matcher;
            }

            return _matcherId;
        }
    }

    static IMatcher<AnimationEntity> _matcherRadialExplosionAnimationParam;

    public static IMatcher<AnimationEntity> RadialExplosionAnimationParam {
        get {
            if (_matcherRadialExplosionAnimationParam == null) {
                // The same matcher also feeds the RadialExplosionAnimationParam primary index in
                // Contexts, which is keyed by the component's sourceId.
                var matcher = (Matcher<AnimationEntity>)Matcher<AnimationEntity>.AllOf(3);
                matcher.componentNames = AnimationComponentsLookup.componentNames;
                _matcherRadialExplosionAnimationParam = matcher;
            }

            return _matcherRadialExplosionAnimationParam;
        }
    }
}
