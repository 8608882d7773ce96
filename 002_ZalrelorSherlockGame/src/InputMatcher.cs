/*
 * Gives Entitas systems one reusable single-component matcher per input component, plus shortcuts
 * for building compound matchers over InputEntity. Each property builds an AllOf matcher for one
 * index of InputComponentsLookup on its first read, attaches the lookup's component names, and
 * keeps that instance in a static field for every later read. The nine properties use indices 0 to
 * 8, one each, listed by name rather than by index. The AllOf and AnyOf methods only forward to
 * Entitas.Matcher<InputEntity>.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[ExcludeFromCodeCoverage]
public sealed class InputMatcher {

    /// <summary>
    /// Stays null until BoosterTouch is first read, then holds that one matcher; nothing in the
    /// class resets it.
    /// </summary>
    static Entitas.IMatcher<InputEntity> _matcherBoosterTouch;

    public static Entitas.IMatcher<InputEntity> BoosterTouch {
        get {
            if (_matcherBoosterTouch == null) {
                // The index 2 must match BoosterTouch's slot in InputComponentsLookup, or the
                // matcher selects another component. The cast to the concrete Matcher exposes
                // componentNames, which IMatcher lacks.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(2);
                // Names let the matcher print readable component names; the lookup's array is
                // shared by reference, not copied.
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherBoosterTouch = matcher;
            }

            return _matcherBoosterTouch;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherDestroyed;

    public static Entitas.IMatcher<InputEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                // Destroyed is index 0 in the input context but 2 in the view context, so indices
                // cannot move between contexts.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(0);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherDrag;

    public static Entitas.IMatcher<InputEntity> Drag {
        get {
            if (_matcherDrag == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(3);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherDrag = matcher;
            }

            return _matcherDrag;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherInvalidBoosterTargetTouch;

    public static Entitas.IMatcher<InputEntity> InvalidBoosterTargetTouch {
        get {
            if (_matcherInvalidBoosterTargetTouch == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(4);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInvalidBoosterTargetTouch = matcher;
            }

            return _matcherInvalidBoosterTargetTouch;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherOutsideTouch;

    public static Entitas.IMatcher<InputEntity> OutsideTouch {
        get {
            if (_matcherOutsideTouch == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(5);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherOutsideTouch = matcher;
            }

            return _matcherOutsideTouch;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherSwapInput;

    public static Entitas.IMatcher<InputEntity> SwapInput {
        get {
            if (_matcherSwapInput == null) {
                // SwapInput takes 7 while Touch takes 6, because the numbers follow the lookup's
                // order, not this listing.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(7);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherSwapInput = matcher;
            }

            return _matcherSwapInput;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherTouch;

    public static Entitas.IMatcher<InputEntity> Touch {
        get {
            if (_matcherTouch == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(6);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherTouch = matcher;
            }

            return _matcherTouch;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherTouchField;

    public static Entitas.IMatcher<InputEntity> TouchField {
        get {
            if (_matcherTouchField == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(8);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherTouchField = matcher;
            }

            return _matcherTouchField;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherUnavailableAction;

    public static Entitas.IMatcher<InputEntity> UnavailableAction {
        get {
            if (_matcherUnavailableAction == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(1);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherUnavailableAction = matcher;
            }

            return _matcherUnavailableAction;
        }
    }

    /// <summary>
    /// A new matcher on every call, with no names attached; AllOf(6, 8) needs both Touch's and
    /// TouchField's components.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params int[] indices)
    {
        return Entitas.Matcher<InputEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the given matchers' indices, so AllOf(Touch, Drag) requires components 6 and 3
    /// together.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params Entitas.IMatcher<InputEntity>[] matchers)
    {
        return Entitas.Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Accepts an entity holding at least one listed component; AnyOf(5, 4) matches either index.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params int[] indices)
    {
        return Entitas.Matcher<InputEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params Entitas.IMatcher<InputEntity>[] matchers)
    {
        return Entitas.Matcher<InputEntity>.AnyOf(matchers);
    }
}
