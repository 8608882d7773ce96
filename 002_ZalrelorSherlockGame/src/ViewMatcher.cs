/*
 * Holds one cached single-component matcher for every component of the view context, plus
 * shortcuts for compound matchers over ViewEntity. Each property builds an AllOf matcher on its
 * first read, sets the names from ViewComponentsLookup, stores it in its static field and returns
 * that same instance on every later read. The 24 properties use indices 0 to 23, each exactly
 * once, but are listed by name, so neighbouring properties seldom have neighbouring indices. The
 * four methods at the end only forward to Entitas.Matcher<ViewEntity> and build a new matcher on
 * each call.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[ExcludeFromCodeCoverage]
public sealed class ViewMatcher {

    /// <summary>
    /// Each cache field is written only inside its own getter, and only while it is still null.
    /// </summary>
    static Entitas.IMatcher<ViewEntity> _matcherAnimatedView;

    public static Entitas.IMatcher<ViewEntity> AnimatedView {
        get {
            if (_matcherAnimatedView == null) {
                // Index 7 must equal AnimatedView's slot in ViewComponentsLookup; the cast to
                // Matcher<ViewEntity> is needed because componentNames is not part of IMatcher.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(7);
                // Every view matcher shares this one names array, so printed matchers show names
                // instead of bare numbers.
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherAnimatedView = matcher;
            }

            return _matcherAnimatedView;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherAnimationIntent;

    public static Entitas.IMatcher<ViewEntity> AnimationIntent {
        get {
            if (_matcherAnimationIntent == null) {
                // AnimationIntent owns index 0, the first slot of the view lookup, although it is
                // listed second here.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(0);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherAnimationIntent = matcher;
            }

            return _matcherAnimationIntent;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherAnimationLocked;

    public static Entitas.IMatcher<ViewEntity> AnimationLocked {
        get {
            if (_matcherAnimationLocked == null) {
                // Index 1; an entity holding components 1 and 7 is matched by both AnimationLocked
                // and AnimatedView.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(1);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherAnimationLocked = matcher;
            }

            return _matcherAnimationLocked;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherComboElementCollectAnimationLock;

    public static Entitas.IMatcher<ViewEntity> ComboElementCollectAnimationLock {
        get {
            if (_matcherComboElementCollectAnimationLock == null) {
                // Index 11 lies between GameElement at 10 and GameElementView at 12, though this
                // property is listed far from both.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(11);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherComboElementCollectAnimationLock = matcher;
            }

            return _matcherComboElementCollectAnimationLock;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherDestroyed;

    public static Entitas.IMatcher<ViewEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                // Destroyed is 2 here but 0 in InputMatcher; each context numbers its own
                // components.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(2);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherFieldViewActive;

    public static Entitas.IMatcher<ViewEntity> FieldViewActive {
        get {
            if (_matcherFieldViewActive == null) {
                // Index 17 falls between UpdateGameElementViewStateIntent at 16 and ViewOffset at
                // 18.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(17);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherFieldViewActive = matcher;
            }

            return _matcherFieldViewActive;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherFollower;

    public static Entitas.IMatcher<ViewEntity> Follower {
        get {
            if (_matcherFollower == null) {
                // Follower takes index 3, the slot just before RemoveViewLocked at 4.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(3);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherFollower = matcher;
            }

            return _matcherFollower;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameElement;

    public static Entitas.IMatcher<ViewEntity> GameElement {
        get {
            if (_matcherGameElement == null) {
                // GameElement at 10 and GameElementView at 12 are separate matchers;
                // AllOf(GameElement, GameElementView) requires both.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(10);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameElement = matcher;
            }

            return _matcherGameElement;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameElementView;

    public static Entitas.IMatcher<ViewEntity> GameElementView {
        get {
            if (_matcherGameElementView == null) {
                // Index 12 begins a run up to 16 that the properties starting with GameElementView
                // and UpdateGameElementViewStateIntent cover.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(12);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameElementView = matcher;
            }

            return _matcherGameElementView;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameElementViewCreationLocked;

    public static Entitas.IMatcher<ViewEntity> GameElementViewCreationLocked {
        get {
            if (_matcherGameElementViewCreationLocked == null) {
                // Index 13; whether an entity also holds component 12 has no effect on this
                // matcher.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(13);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameElementViewCreationLocked = matcher;
            }

            return _matcherGameElementViewCreationLocked;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameElementViewState;

    public static Entitas.IMatcher<ViewEntity> GameElementViewState {
        get {
            if (_matcherGameElementViewState == null) {
                // Index 14 sits directly after GameElementViewCreationLocked's 13.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(14);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameElementViewState = matcher;
            }

            return _matcherGameElementViewState;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameElementViewStateGenerateIntent;

    public static Entitas.IMatcher<ViewEntity> GameElementViewStateGenerateIntent {
        get {
            if (_matcherGameElementViewStateGenerateIntent == null) {
                // Index 15 is the last of the GameElementView-prefixed properties, which use 12
                // through 15.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(15);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameElementViewStateGenerateIntent = matcher;
            }

            return _matcherGameElementViewStateGenerateIntent;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherGameplaySoundEffect;

    public static Entitas.IMatcher<ViewEntity> GameplaySoundEffect {
        get {
            if (_matcherGameplaySoundEffect == null) {
                // GameplaySoundEffect uses 21 and PlaySoundEffect uses 22, so each matches its own
                // component only.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(21);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherGameplaySoundEffect = matcher;
            }

            return _matcherGameplaySoundEffect;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherHideFieldView;

    public static Entitas.IMatcher<ViewEntity> HideFieldView {
        get {
            if (_matcherHideFieldView == null) {
                // HideFieldView takes index 8, next to LevelCompleteView at 9.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(8);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherHideFieldView = matcher;
            }

            return _matcherHideFieldView;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherId;

    public static Entitas.IMatcher<ViewEntity> Id {
        get {
            if (_matcherId == null) {
                // The Id matcher tests only for index 5 being present; it does not look at the
                // component's contents.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(5);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherId = matcher;
            }

            return _matcherId;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherLevelCompleteView;

    public static Entitas.IMatcher<ViewEntity> LevelCompleteView {
        get {
            if (_matcherLevelCompleteView == null) {
                // Index 9 comes between HideFieldView at 8 and GameElement at 10.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(9);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherLevelCompleteView = matcher;
            }

            return _matcherLevelCompleteView;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherPlaySoundEffect;

    public static Entitas.IMatcher<ViewEntity> PlaySoundEffect {
        get {
            if (_matcherPlaySoundEffect == null) {
                // Index 22 is the second highest; only ViewSortingGroup's 23 is larger.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(22);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherPlaySoundEffect = matcher;
            }

            return _matcherPlaySoundEffect;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherRemoveViewLocked;

    public static Entitas.IMatcher<ViewEntity> RemoveViewLocked {
        get {
            if (_matcherRemoveViewLocked == null) {
                // RemoveViewLocked takes index 4, just after Follower's 3.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(4);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherRemoveViewLocked = matcher;
            }

            return _matcherRemoveViewLocked;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherUpdateGameElementViewStateIntent;

    public static Entitas.IMatcher<ViewEntity> UpdateGameElementViewStateIntent {
        get {
            if (_matcherUpdateGameElementViewStateIntent == null) {
                // Index 16 completes the 12 to 16 run of element-view indices.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(16);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherUpdateGameElementViewStateIntent = matcher;
            }

            return _matcherUpdateGameElementViewStateIntent;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherView;

    public static Entitas.IMatcher<ViewEntity> View {
        get {
            if (_matcherView == null) {
                // View uses index 6, between Id at 5 and AnimatedView at 7.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(6);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherViewOffset;

    public static Entitas.IMatcher<ViewEntity> ViewOffset {
        get {
            if (_matcherViewOffset == null) {
                // ViewOffset, ViewPosition and ViewRotation hold consecutive indices 18, 19 and
                // 20.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(18);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherViewOffset = matcher;
            }

            return _matcherViewOffset;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherViewPosition;

    public static Entitas.IMatcher<ViewEntity> ViewPosition {
        get {
            if (_matcherViewPosition == null) {
                // Index 19 is the middle of that three-slot run.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(19);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherViewPosition = matcher;
            }

            return _matcherViewPosition;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherViewRotation;

    public static Entitas.IMatcher<ViewEntity> ViewRotation {
        get {
            if (_matcherViewRotation == null) {
                // Index 20 ends the run; GameplaySoundEffect follows at 21.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(20);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherViewRotation = matcher;
            }

            return _matcherViewRotation;
        }
    }

    static Entitas.IMatcher<ViewEntity> _matcherViewSortingGroup;

    public static Entitas.IMatcher<ViewEntity> ViewSortingGroup {
        get {
            if (_matcherViewSortingGroup == null) {
                // Index 23 is the highest used here, so the view lookup needs at least 24 slots.
                var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(23);
                matcher.componentNames = ViewComponentsLookup.componentNames;
                _matcherViewSortingGroup = matcher;
            }

            return _matcherViewSortingGroup;
        }
    }

    /// <summary>
    /// A new matcher on every call, with no names attached; AllOf(6, 19) needs both View's and
    /// ViewPosition's components.
    /// </summary>
    public static Entitas.IAllOfMatcher<ViewEntity> AllOf(params int[] indices)
    {
        return Entitas.Matcher<ViewEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of the given matchers, so AllOf(View, Id) matches entities holding
    /// components 6 and 5.
    /// </summary>
    public static Entitas.IAllOfMatcher<ViewEntity> AllOf(params Entitas.IMatcher<ViewEntity>[] matchers)
    {
        return Entitas.Matcher<ViewEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one listed component; AnyOf(21, 22) accepts either
    /// sound-effect index.
    /// </summary>
    public static Entitas.IAnyOfMatcher<ViewEntity> AnyOf(params int[] indices)
    {
        return Entitas.Matcher<ViewEntity>.AnyOf(indices);
    }

    /// <summary>
    /// The matcher-based form of AnyOf; AnyOf(AnimationLocked, RemoveViewLocked) matches an entity
    /// holding index 1, index 4 or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<ViewEntity> AnyOf(params Entitas.IMatcher<ViewEntity>[] matchers)
    {
        return Entitas.Matcher<ViewEntity>.AnyOf(matchers);
    }
}
