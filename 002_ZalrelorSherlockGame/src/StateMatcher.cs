/// <summary>
/// Provides one cached Entitas matcher per StateEntity component index, plus four helpers that
/// combine indices or matchers into all-of and any-of matchers. Each property checks its private
/// static field. On the first read it builds a matcher that requires a single index, attaches the
/// shared name array from StateComponentsLookup.componentNames, stores the matcher and returns it,
/// and every later read returns that stored instance. The 96 properties cover indices 0 through 95,
/// each used exactly once, so the number in each getter is the only link between a property and its
/// component. The class is marked to be left out of code coverage measurement.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public sealed class StateMatcher {
    /// <summary>
    /// One cache slot per property below, each null until its own getter first runs. The fields are
    /// private, so nothing outside this class can reset or replace them, and once built a matcher
    /// stays referenced by its static field. Each getter reads and writes only the field that
    /// matches its name, and keeping that pairing exact stops two properties from sharing one
    /// cache.
    /// </summary>
    static Entitas.IMatcher<StateEntity> _matcherAccumulateActivation;
    static Entitas.IMatcher<StateEntity> _matcherAction;
    static Entitas.IMatcher<StateEntity> _matcherActiveBooster;
    static Entitas.IMatcher<StateEntity> _matcherAdditionalMoves;
    static Entitas.IMatcher<StateEntity> _matcherAddMoves;
    static Entitas.IMatcher<StateEntity> _matcherAnimationFieldFallLock;
    static Entitas.IMatcher<StateEntity> _matcherAnimationLink;
    static Entitas.IMatcher<StateEntity> _matcherAnimationLocked;
    static Entitas.IMatcher<StateEntity> _matcherAnyBonusCoinsListener;
    static Entitas.IMatcher<StateEntity> _matcherAnyGoalsCompletedListener;
    static Entitas.IMatcher<StateEntity> _matcherAvailablePlayerAction;
    static Entitas.IMatcher<StateEntity> _matcherBombCombo;
    static Entitas.IMatcher<StateEntity> _matcherBonusActivationGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherBonusActivationGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherBonusActivationLocked;
    static Entitas.IMatcher<StateEntity> _matcherBonusCoins;
    static Entitas.IMatcher<StateEntity> _matcherBonus;
    static Entitas.IMatcher<StateEntity> _matcherBoosterActivatingGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherBoosterActivatingGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherBuildElement;
    static Entitas.IMatcher<StateEntity> _matcherBuildLocked;
    static Entitas.IMatcher<StateEntity> _matcherCollectedCoins;
    static Entitas.IMatcher<StateEntity> _matcherColor;
    static Entitas.IMatcher<StateEntity> _matcherColorProbability;
    static Entitas.IMatcher<StateEntity> _matcherConveyorActive;
    static Entitas.IMatcher<StateEntity> _matcherConveyorStartLocked;
    static Entitas.IMatcher<StateEntity> _matcherDestroyed;
    static Entitas.IMatcher<StateEntity> _matcherDestroyLocked;
    static Entitas.IMatcher<StateEntity> _matcherDisableAppearAnimation;
    static Entitas.IMatcher<StateEntity> _matcherDynamiteCombo;
    static Entitas.IMatcher<StateEntity> _matcherElementReplaced;
    static Entitas.IMatcher<StateEntity> _matcherExplode;
    static Entitas.IMatcher<StateEntity> _matcherExplosiveWaveBlock;
    static Entitas.IMatcher<StateEntity> _matcherFailedGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherFailedGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherFieldGenerationIntent;
    static Entitas.IMatcher<StateEntity> _matcherFieldIdleAffect;
    static Entitas.IMatcher<StateEntity> _matcherFieldIdleIntent;
    static Entitas.IMatcher<StateEntity> _matcherFieldStructureChanged;
    static Entitas.IMatcher<StateEntity> _matcherFieldViewActiveLock;
    static Entitas.IMatcher<StateEntity> _matcherFindAvailablePlayerActionsIntent;
    static Entitas.IMatcher<StateEntity> _matcherFinishedGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherFinishedGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherFinishGame;
    static Entitas.IMatcher<StateEntity> _matcherFinishGameReason;
    static Entitas.IMatcher<StateEntity> _matcherGameplayPause;
    static Entitas.IMatcher<StateEntity> _matcherGameState;
    static Entitas.IMatcher<StateEntity> _matcherGoalsCompleted;
    static Entitas.IMatcher<StateEntity> _matcherGoalsCompletedGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherGoalsCompletedGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherGoals;
    static Entitas.IMatcher<StateEntity> _matcherHintAnimationIntent;
    static Entitas.IMatcher<StateEntity> _matcherHintDisplayLocked;
    static Entitas.IMatcher<StateEntity> _matcherHitApplied;
    static Entitas.IMatcher<StateEntity> _matcherHitIntent;
    static Entitas.IMatcher<StateEntity> _matcherId;
    static Entitas.IMatcher<StateEntity> _matcherIntentProcessed;
    static Entitas.IMatcher<StateEntity> _matcherLeaveGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherLeaveGameStateIntentLocked;
    static Entitas.IMatcher<StateEntity> _matcherLevel;
    static Entitas.IMatcher<StateEntity> _matcherLevelGoalsWindowOpened;
    static Entitas.IMatcher<StateEntity> _matcherLightningFly;
    static Entitas.IMatcher<StateEntity> _matcherLigtningBuild;
    static Entitas.IMatcher<StateEntity> _matcherLineCombo;
    static Entitas.IMatcher<StateEntity> _matcherMovesState;
    static Entitas.IMatcher<StateEntity> _matcherOutOfMoves;
    static Entitas.IMatcher<StateEntity> _matcherOutOfMovesGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherOutOfMovesGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherOutOfMovesLocked;
    static Entitas.IMatcher<StateEntity> _matcherPassiveBoosterBombs;
    static Entitas.IMatcher<StateEntity> _matcherPassiveBoosterMoves;
    static Entitas.IMatcher<StateEntity> _matcherPassiveBoosterRainbow;
    static Entitas.IMatcher<StateEntity> _matcherPassiveBoostersGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherPassiveBoostersGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherPlayerActionFilter;
    static Entitas.IMatcher<StateEntity> _matcherPlayingGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherPlayingGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherPositionChangesTemporary;
    static Entitas.IMatcher<StateEntity> _matcherRadialExplosionWave;
    static Entitas.IMatcher<StateEntity> _matcherRadialHit;
    static Entitas.IMatcher<StateEntity> _matcherRainbowCombo;
    static Entitas.IMatcher<StateEntity> _matcherReadyGameStateIntent;
    static Entitas.IMatcher<StateEntity> _matcherReadyGameStateLocked;
    static Entitas.IMatcher<StateEntity> _matcherReplaceElement;
    static Entitas.IMatcher<StateEntity> _matcherReplaceElementLocked;
    static Entitas.IMatcher<StateEntity> _matcherSelectTarget;
    static Entitas.IMatcher<StateEntity> _matcherSelectTargetLocked;
    static Entitas.IMatcher<StateEntity> _matcherShowFieldLocked;
    static Entitas.IMatcher<StateEntity> _matcherShuffle;
    static Entitas.IMatcher<StateEntity> _matcherSource;
    static Entitas.IMatcher<StateEntity> _matcherStateProcessed;
    static Entitas.IMatcher<StateEntity> _matcherTarget;
    static Entitas.IMatcher<StateEntity> _matcherTutorial;
    static Entitas.IMatcher<StateEntity> _matcherTutorialLock;
    static Entitas.IMatcher<StateEntity> _matcherUILevelCompletionLock;
    static Entitas.IMatcher<StateEntity> _matcherWaitShowFieldLock;

    /// <summary>
    /// Matches entities holding component index 25. Property order is alphabetical by name, while
    /// index order is not, so neighbouring properties here rarely hold neighbouring numbers.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AccumulateActivation {
        get {
            // A null field means this getter has not run yet, so the block below builds the
            // matcher only on the first read.
            if (_matcherAccumulateActivation == null) {
                // AllOf returns an interface type, and the cast to the concrete Matcher class
                // makes componentNames assignable on the next line. With the single index 25, the
                // matcher accepts any entity that has component 25, whatever else it holds.
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(25);
                // Shares the lookup's name array so the matcher's text form can show component
                // names instead of bare numbers. Array assignment copies the reference, not the
                // elements.
                matcher.componentNames = StateComponentsLookup.componentNames;
                // The matcher is stored only after its names are attached, so the cached object is
                // fully set up when a later read returns it.
                _matcherAccumulateActivation = matcher;
            }

            // Later reads skip the block above and return this same instance, so code that keeps
            // or compares matcher references sees one object per index.
            return _matcherAccumulateActivation;
        }
    }

    /// <summary>
    /// Same lazy pattern with index 26. AccumulateActivation (25) and AvailablePlayerAction (27)
    /// sit on either side of it in index order.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Action {
        get {
            if (_matcherAction == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(26);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAction = matcher;
            }

            return _matcherAction;
        }
    }

    /// <summary>
    /// Index 29 lies just after Bonus (28) and just before the three PassiveBooster properties at
    /// 30, 31 and 32, even though alphabetical order puts this property third.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ActiveBooster {
        get {
            if (_matcherActiveBooster == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(29);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherActiveBooster = matcher;
            }

            return _matcherActiveBooster;
        }
    }

    /// <summary>
    /// Index 81, with AddMoves at 82. StateMatcher.AllOf(81, 82) requires both components on one
    /// entity, while AnyOf(81, 82) is met by either one.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AdditionalMoves {
        get {
            if (_matcherAdditionalMoves == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(81);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAdditionalMoves = matcher;
            }

            return _matcherAdditionalMoves;
        }
    }

    /// <summary>
    /// Index 82, next to AdditionalMoves. The two names differ by only a few characters, and only
    /// the number in the AllOf call decides which component is matched.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AddMoves {
        get {
            if (_matcherAddMoves == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(82);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAddMoves = matcher;
            }

            return _matcherAddMoves;
        }
    }

    /// <summary>
    /// Index 76 starts a run through 80 in which every property name ends in Lock or Locked: 76
    /// here, then 77, 78, 79 and 80.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AnimationFieldFallLock {
        get {
            if (_matcherAnimationFieldFallLock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(76);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAnimationFieldFallLock = matcher;
            }

            return _matcherAnimationFieldFallLock;
        }
    }

    /// <summary>
    /// Index 4, next to AnimationLocked at 5. StateMatcher.AllOf(AnimationLink, AnimationLocked)
    /// merges the two into one matcher over indices 4 and 5.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AnimationLink {
        get {
            if (_matcherAnimationLink == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(4);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAnimationLink = matcher;
            }

            return _matcherAnimationLink;
        }
    }

    /// <summary>
    /// Index 5. Reading this property before or after AnimationLink makes no difference, because
    /// each getter fills only its own field.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AnimationLocked {
        get {
            if (_matcherAnimationLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(5);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAnimationLocked = matcher;
            }

            return _matcherAnimationLocked;
        }
    }

    /// <summary>
    /// Index 0, the lowest number used here. A matcher built from one index accepts any entity
    /// holding that component, regardless of its other components.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AnyBonusCoinsListener {
        get {
            if (_matcherAnyBonusCoinsListener == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(0);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAnyBonusCoinsListener = matcher;
            }

            return _matcherAnyBonusCoinsListener;
        }
    }

    /// <summary>
    /// Index 1. Together with index 0 above, the two properties whose names begin with Any and end
    /// in Listener take the first two slots.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AnyGoalsCompletedListener {
        get {
            if (_matcherAnyGoalsCompletedListener == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(1);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAnyGoalsCompletedListener = matcher;
            }

            return _matcherAnyGoalsCompletedListener;
        }
    }

    /// <summary>
    /// Index 27, one after Action (26). PlayerActionFilter (86) and
    /// FindAvailablePlayerActionsIntent (91) have similar names but sit far away in index order.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> AvailablePlayerAction {
        get {
            if (_matcherAvailablePlayerAction == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(27);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherAvailablePlayerAction = matcher;
            }

            return _matcherAvailablePlayerAction;
        }
    }

    /// <summary>
    /// Index 9 is the first of four combo properties on consecutive numbers: BombCombo 9,
    /// DynamiteCombo 10, LineCombo 11 and RainbowCombo 12. AnyOf(9, 10, 11, 12) therefore matches
    /// an entity holding any one of them.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BombCombo {
        get {
            if (_matcherBombCombo == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(9);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBombCombo = matcher;
            }

            return _matcherBombCombo;
        }
    }

    /// <summary>
    /// Index 41, with its Locked counterpart at 42. The same adjacent intent-then-locked pairing
    /// repeats for BoosterActivating (43, 44), Failed (45, 46), Finished (49, 50), GoalsCompleted
    /// (52, 53), Leave (54, 55), OutOfMoves (57, 58), PassiveBoosters (59, 60), Playing (61, 62)
    /// and Ready (63, 64).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BonusActivationGameStateIntent {
        get {
            if (_matcherBonusActivationGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(41);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBonusActivationGameStateIntent = matcher;
            }

            return _matcherBonusActivationGameStateIntent;
        }
    }

    /// <summary>
    /// Index 42. To select entities with 41 but without 42, chain NoneOf onto the all-of result:
    /// StateMatcher.AllOf(41).NoneOf(42).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BonusActivationGameStateLocked {
        get {
            if (_matcherBonusActivationGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(42);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBonusActivationGameStateLocked = matcher;
            }

            return _matcherBonusActivationGameStateLocked;
        }
    }

    /// <summary>
    /// Index 77, in the Lock/Locked run from 76 to 80. It shares the BonusActivation prefix with
    /// the game-state pair at 41 and 42 but is unrelated to them by number.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BonusActivationLocked {
        get {
            if (_matcherBonusActivationLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(77);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBonusActivationLocked = matcher;
            }

            return _matcherBonusActivationLocked;
        }
    }

    /// <summary>
    /// Index 7, numerically next to CollectedCoins at 8. AnyBonusCoinsListener at index 0 is a
    /// separate component and is not matched by this property.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BonusCoins {
        get {
            if (_matcherBonusCoins == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(7);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBonusCoins = matcher;
            }

            return _matcherBonusCoins;
        }
    }

    /// <summary>
    /// Index 28. This property follows BonusCoins in both the field list and the property list, and
    /// the order of declarations has no effect on what any matcher accepts.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Bonus {
        get {
            if (_matcherBonus == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(28);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBonus = matcher;
            }

            return _matcherBonus;
        }
    }

    /// <summary>
    /// Index 43, paired with BoosterActivatingGameStateLocked at 44 in the adjacent
    /// intent-then-locked pattern of the 41 to 64 block.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BoosterActivatingGameStateIntent {
        get {
            if (_matcherBoosterActivatingGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(43);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBoosterActivatingGameStateIntent = matcher;
            }

            return _matcherBoosterActivatingGameStateIntent;
        }
    }

    /// <summary>
    /// Index 44. Reading it does not build the index 43 matcher, since each getter touches only its
    /// own cache field.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BoosterActivatingGameStateLocked {
        get {
            if (_matcherBoosterActivatingGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(44);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBoosterActivatingGameStateLocked = matcher;
            }

            return _matcherBoosterActivatingGameStateLocked;
        }
    }

    /// <summary>
    /// Index 33, with BuildLocked right after at 34. LigtningBuild, spelled as it stands, uses the
    /// unrelated index 17.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BuildElement {
        get {
            if (_matcherBuildElement == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(33);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBuildElement = matcher;
            }

            return _matcherBuildElement;
        }
    }

    /// <summary>
    /// Index 34, so StateMatcher.AllOf(BuildElement, BuildLocked) yields one matcher requiring both
    /// 33 and 34.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> BuildLocked {
        get {
            if (_matcherBuildLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(34);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherBuildLocked = matcher;
            }

            return _matcherBuildLocked;
        }
    }

    /// <summary>
    /// Index 8 comes directly after BonusCoins at 7 and directly before the combo run that starts
    /// at 9.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> CollectedCoins {
        get {
            if (_matcherCollectedCoins == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(8);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherCollectedCoins = matcher;
            }

            return _matcherCollectedCoins;
        }
    }

    /// <summary>
    /// Index 2. ColorProbability is a separate component at 87, so this matcher does not accept an
    /// entity that holds only 87.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Color {
        get {
            if (_matcherColor == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(2);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherColor = matcher;
            }

            return _matcherColor;
        }
    }

    /// <summary>
    /// Index 87, between PlayerActionFilter (86) and ElementReplaced (88) in index order.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ColorProbability {
        get {
            if (_matcherColorProbability == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(87);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherColorProbability = matcher;
            }

            return _matcherColorProbability;
        }
    }

    /// <summary>
    /// Index 15. ConveyorStartLocked is at 78, so a filter over both needs both numbers, for
    /// example AllOf(15, 78).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ConveyorActive {
        get {
            if (_matcherConveyorActive == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(15);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherConveyorActive = matcher;
            }

            return _matcherConveyorActive;
        }
    }

    /// <summary>
    /// Index 78, the middle entry of the Lock/Locked run from 76 to 80.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ConveyorStartLocked {
        get {
            if (_matcherConveyorStartLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(78);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherConveyorStartLocked = matcher;
            }

            return _matcherConveyorStartLocked;
        }
    }

    /// <summary>
    /// Index 13, with DestroyLocked next at 14. StateMatcher.AllOf(Destroyed, DestroyLocked) merges
    /// their single indices into one matcher over 13 and 14.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(13);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    /// <summary>
    /// Index 14. StateMatcher.AllOf(13).NoneOf(14) selects entities that have 13 and lack 14.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> DestroyLocked {
        get {
            if (_matcherDestroyLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(14);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherDestroyLocked = matcher;
            }

            return _matcherDestroyLocked;
        }
    }

    /// <summary>
    /// Index 3, among the low indices 0 to 6 that sit before BonusCoins in number.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> DisableAppearAnimation {
        get {
            if (_matcherDisableAppearAnimation == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(3);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherDisableAppearAnimation = matcher;
            }

            return _matcherDisableAppearAnimation;
        }
    }

    /// <summary>
    /// Index 10, the second of the consecutive combo indices 9 to 12.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> DynamiteCombo {
        get {
            if (_matcherDynamiteCombo == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(10);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherDynamiteCombo = matcher;
            }

            return _matcherDynamiteCombo;
        }
    }

    /// <summary>
    /// Index 88. ReplaceElement and ReplaceElementLocked follow at 89 and 90, so the three names
    /// built on the word replace occupy 88 to 90.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ElementReplaced {
        get {
            if (_matcherElementReplaced == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(88);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherElementReplaced = matcher;
            }

            return _matcherElementReplaced;
        }
    }

    /// <summary>
    /// Index 35. The names ExplosiveWaveBlock (6) and RadialExplosionWave (72) look related but map
    /// to indices far from this one and from each other.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Explode {
        get {
            if (_matcherExplode == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(35);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherExplode = matcher;
            }

            return _matcherExplode;
        }
    }

    /// <summary>
    /// Index 6, the highest of the low run that ends before BonusCoins at 7.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ExplosiveWaveBlock {
        get {
            if (_matcherExplosiveWaveBlock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(6);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherExplosiveWaveBlock = matcher;
            }

            return _matcherExplosiveWaveBlock;
        }
    }

    /// <summary>
    /// Index 45, the intent half of the adjacent pair whose Locked form is at 46.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FailedGameStateIntent {
        get {
            if (_matcherFailedGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(45);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFailedGameStateIntent = matcher;
            }

            return _matcherFailedGameStateIntent;
        }
    }

    /// <summary>
    /// Index 46, directly after FailedGameStateIntent; AllOf(45, 46) requires both on the same
    /// entity.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FailedGameStateLocked {
        get {
            if (_matcherFailedGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(46);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFailedGameStateLocked = matcher;
            }

            return _matcherFailedGameStateLocked;
        }
    }

    /// <summary>
    /// Index 65, the first number past the game-state block that ends with ReadyGameStateLocked at
    /// 64.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FieldGenerationIntent {
        get {
            if (_matcherFieldGenerationIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(65);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFieldGenerationIntent = matcher;
            }

            return _matcherFieldGenerationIntent;
        }
    }

    /// <summary>
    /// Index 47 sits inside the 41 to 64 block but breaks its intent-then-locked rhythm: 47 is this
    /// property and 48 is FieldIdleIntent, and no Locked form follows.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FieldIdleAffect {
        get {
            if (_matcherFieldIdleAffect == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(47);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFieldIdleAffect = matcher;
            }

            return _matcherFieldIdleAffect;
        }
    }

    /// <summary>
    /// Index 48, paired numerically with FieldIdleAffect at 47 rather than with a Locked property.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FieldIdleIntent {
        get {
            if (_matcherFieldIdleIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(48);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFieldIdleIntent = matcher;
            }

            return _matcherFieldIdleIntent;
        }
    }

    /// <summary>
    /// Index 36, between Explode at 35 and ShowFieldLocked at 37.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FieldStructureChanged {
        get {
            if (_matcherFieldStructureChanged == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(36);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFieldStructureChanged = matcher;
            }

            return _matcherFieldStructureChanged;
        }
    }

    /// <summary>
    /// Index 79, the fourth entry of the Lock/Locked run from 76 to 80.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FieldViewActiveLock {
        get {
            if (_matcherFieldViewActiveLock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(79);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFieldViewActiveLock = matcher;
            }

            return _matcherFieldViewActiveLock;
        }
    }

    /// <summary>
    /// Index 91, near the top of the range, between ReplaceElementLocked (90) and
    /// PositionChangesTemporary (92).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FindAvailablePlayerActionsIntent {
        get {
            if (_matcherFindAvailablePlayerActionsIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(91);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFindAvailablePlayerActionsIntent = matcher;
            }

            return _matcherFindAvailablePlayerActionsIntent;
        }
    }

    /// <summary>
    /// Index 49, the intent half of the pair whose Locked form is at 50.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FinishedGameStateIntent {
        get {
            if (_matcherFinishedGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(49);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFinishedGameStateIntent = matcher;
            }

            return _matcherFinishedGameStateIntent;
        }
    }

    /// <summary>
    /// Index 50, directly after FinishedGameStateIntent in the adjacent pairing pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FinishedGameStateLocked {
        get {
            if (_matcherFinishedGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(50);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFinishedGameStateLocked = matcher;
            }

            return _matcherFinishedGameStateLocked;
        }
    }

    /// <summary>
    /// Index 39, immediately followed by FinishGameReason at 40.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FinishGame {
        get {
            if (_matcherFinishGame == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(39);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFinishGame = matcher;
            }

            return _matcherFinishGame;
        }
    }

    /// <summary>
    /// Index 40, one after FinishGame. AllOf(39, 40) accepts only entities holding both, while
    /// AnyOf(39, 40) accepts either.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> FinishGameReason {
        get {
            if (_matcherFinishGameReason == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(40);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherFinishGameReason = matcher;
            }

            return _matcherFinishGameReason;
        }
    }

    /// <summary>
    /// Index 22, just below StateProcessed (23) and Id (24).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> GameplayPause {
        get {
            if (_matcherGameplayPause == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(22);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGameplayPause = matcher;
            }

            return _matcherGameplayPause;
        }
    }

    /// <summary>
    /// Index 51. Within 41 to 64, only 47, 51 and 56 carry names with neither Intent nor Locked,
    /// and this is one of them.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> GameState {
        get {
            if (_matcherGameState == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(51);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGameState = matcher;
            }

            return _matcherGameState;
        }
    }

    /// <summary>
    /// Index 67. GoalsCompletedGameStateIntent (52) and GoalsCompletedGameStateLocked (53) are
    /// separate components and are not matched here.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> GoalsCompleted {
        get {
            if (_matcherGoalsCompleted == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(67);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGoalsCompleted = matcher;
            }

            return _matcherGoalsCompleted;
        }
    }

    /// <summary>
    /// Index 52, the intent half of the pair whose Locked form is at 53.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> GoalsCompletedGameStateIntent {
        get {
            if (_matcherGoalsCompletedGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(52);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGoalsCompletedGameStateIntent = matcher;
            }

            return _matcherGoalsCompletedGameStateIntent;
        }
    }

    /// <summary>
    /// Index 53, directly after GoalsCompletedGameStateIntent in the adjacent pairing pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> GoalsCompletedGameStateLocked {
        get {
            if (_matcherGoalsCompletedGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(53);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGoalsCompletedGameStateLocked = matcher;
            }

            return _matcherGoalsCompletedGameStateLocked;
        }
    }

    /// <summary>
    /// Index 66, between FieldGenerationIntent (65) and GoalsCompleted (67).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Goals {
        get {
            if (_matcherGoals == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(66);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherGoals = matcher;
            }

            return _matcherGoals;
        }
    }

    /// <summary>
    /// Index 68, immediately followed by HintDisplayLocked at 69.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> HintAnimationIntent {
        get {
            if (_matcherHintAnimationIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(68);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherHintAnimationIntent = matcher;
            }

            return _matcherHintAnimationIntent;
        }
    }

    /// <summary>
    /// Index 69. StateMatcher.AllOf(68).NoneOf(69) selects entities holding 68 but not 69.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> HintDisplayLocked {
        get {
            if (_matcherHintDisplayLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(69);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherHintDisplayLocked = matcher;
            }

            return _matcherHintDisplayLocked;
        }
    }

    /// <summary>
    /// Index 70. HitIntent comes next at 71, the reverse of the alphabetical order of the two
    /// names.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> HitApplied {
        get {
            if (_matcherHitApplied == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(70);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherHitApplied = matcher;
            }

            return _matcherHitApplied;
        }
    }

    /// <summary>
    /// Index 71, one after HitApplied. AnyOf(70, 71) matches an entity holding either of them.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> HitIntent {
        get {
            if (_matcherHitIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(71);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherHitIntent = matcher;
            }

            return _matcherHitIntent;
        }
    }

    /// <summary>
    /// Index 24, between StateProcessed (23) and AccumulateActivation (25).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Id {
        get {
            if (_matcherId == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(24);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherId = matcher;
            }

            return _matcherId;
        }
    }

    /// <summary>
    /// Index 73. The similarly named StateProcessed is at 23 and is a different component.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> IntentProcessed {
        get {
            if (_matcherIntentProcessed == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(73);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherIntentProcessed = matcher;
            }

            return _matcherIntentProcessed;
        }
    }

    /// <summary>
    /// Index 54, the intent half of the pair whose Locked form is at 55.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LeaveGameStateIntent {
        get {
            if (_matcherLeaveGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(54);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLeaveGameStateIntent = matcher;
            }

            return _matcherLeaveGameStateIntent;
        }
    }

    /// <summary>
    /// Index 55. Here the name ends in IntentLocked rather than GameStateLocked, but the adjacent
    /// numbering follows the same pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LeaveGameStateIntentLocked {
        get {
            if (_matcherLeaveGameStateIntentLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(55);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLeaveGameStateIntentLocked = matcher;
            }

            return _matcherLeaveGameStateIntentLocked;
        }
    }

    /// <summary>
    /// Index 74. LevelGoalsWindowOpened is at 56 and is not matched by this property.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Level {
        get {
            if (_matcherLevel == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(74);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLevel = matcher;
            }

            return _matcherLevel;
        }
    }

    /// <summary>
    /// Index 56, one of the three names in 41 to 64 without Intent or Locked, placed between the
    /// Leave pair (54, 55) and the OutOfMoves pair (57, 58).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LevelGoalsWindowOpened {
        get {
            if (_matcherLevelGoalsWindowOpened == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(56);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLevelGoalsWindowOpened = matcher;
            }

            return _matcherLevelGoalsWindowOpened;
        }
    }

    /// <summary>
    /// Index 75, directly before the Lock/Locked run that starts at 76.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LightningFly {
        get {
            if (_matcherLightningFly == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(75);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLightningFly = matcher;
            }

            return _matcherLightningFly;
        }
    }

    /// <summary>
    /// Index 17. The name is spelled as it stands, and callers must use exactly this spelling; it
    /// is unrelated in number to LightningFly at 75.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LigtningBuild {
        get {
            if (_matcherLigtningBuild == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(17);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLigtningBuild = matcher;
            }

            return _matcherLigtningBuild;
        }
    }

    /// <summary>
    /// Index 11, the third of the consecutive combo indices 9 to 12.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> LineCombo {
        get {
            if (_matcherLineCombo == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(11);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherLineCombo = matcher;
            }

            return _matcherLineCombo;
        }
    }

    /// <summary>
    /// Index 83. AdditionalMoves (81), AddMoves (82), OutOfMoves (84) and OutOfMovesLocked (85)
    /// surround it, so AnyOf(81, 82, 83, 84, 85) covers the whole run.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> MovesState {
        get {
            if (_matcherMovesState == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(83);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherMovesState = matcher;
            }

            return _matcherMovesState;
        }
    }

    /// <summary>
    /// Index 84. OutOfMovesLocked at 85 is a separate component, and so are
    /// OutOfMovesGameStateIntent and OutOfMovesGameStateLocked at 57 and 58.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> OutOfMoves {
        get {
            if (_matcherOutOfMoves == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(84);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherOutOfMoves = matcher;
            }

            return _matcherOutOfMoves;
        }
    }

    /// <summary>
    /// Index 57, the intent half of the pair whose Locked form is at 58.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> OutOfMovesGameStateIntent {
        get {
            if (_matcherOutOfMovesGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(57);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherOutOfMovesGameStateIntent = matcher;
            }

            return _matcherOutOfMovesGameStateIntent;
        }
    }

    /// <summary>
    /// Index 58, directly after OutOfMovesGameStateIntent in the adjacent pairing pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> OutOfMovesGameStateLocked {
        get {
            if (_matcherOutOfMovesGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(58);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherOutOfMovesGameStateLocked = matcher;
            }

            return _matcherOutOfMovesGameStateLocked;
        }
    }

    /// <summary>
    /// Index 85, one after OutOfMoves. StateMatcher.AllOf(84).NoneOf(85) selects entities with 84
    /// but without 85.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> OutOfMovesLocked {
        get {
            if (_matcherOutOfMovesLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(85);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherOutOfMovesLocked = matcher;
            }

            return _matcherOutOfMovesLocked;
        }
    }

    /// <summary>
    /// Index 30, the first of three PassiveBooster properties at 30, 31 and 32.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PassiveBoosterBombs {
        get {
            if (_matcherPassiveBoosterBombs == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(30);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPassiveBoosterBombs = matcher;
            }

            return _matcherPassiveBoosterBombs;
        }
    }

    /// <summary>
    /// Index 31, the middle of the PassiveBooster run. AnyOf(30, 31, 32) matches an entity holding
    /// any of the three.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PassiveBoosterMoves {
        get {
            if (_matcherPassiveBoosterMoves == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(31);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPassiveBoosterMoves = matcher;
            }

            return _matcherPassiveBoosterMoves;
        }
    }

    /// <summary>
    /// Index 32, the last of the PassiveBooster run, directly before BuildElement at 33.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PassiveBoosterRainbow {
        get {
            if (_matcherPassiveBoosterRainbow == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(32);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPassiveBoosterRainbow = matcher;
            }

            return _matcherPassiveBoosterRainbow;
        }
    }

    /// <summary>
    /// Index 59, the intent half of the pair whose Locked form is at 60. It is unrelated in number
    /// to the single PassiveBooster properties at 30 to 32.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PassiveBoostersGameStateIntent {
        get {
            if (_matcherPassiveBoostersGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(59);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPassiveBoostersGameStateIntent = matcher;
            }

            return _matcherPassiveBoostersGameStateIntent;
        }
    }

    /// <summary>
    /// Index 60, directly after PassiveBoostersGameStateIntent in the adjacent pairing pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PassiveBoostersGameStateLocked {
        get {
            if (_matcherPassiveBoostersGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(60);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPassiveBoostersGameStateLocked = matcher;
            }

            return _matcherPassiveBoostersGameStateLocked;
        }
    }

    /// <summary>
    /// Index 86, between OutOfMovesLocked (85) and ColorProbability (87).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PlayerActionFilter {
        get {
            if (_matcherPlayerActionFilter == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(86);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPlayerActionFilter = matcher;
            }

            return _matcherPlayerActionFilter;
        }
    }

    /// <summary>
    /// Index 61, the intent half of the pair whose Locked form is at 62.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PlayingGameStateIntent {
        get {
            if (_matcherPlayingGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(61);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPlayingGameStateIntent = matcher;
            }

            return _matcherPlayingGameStateIntent;
        }
    }

    /// <summary>
    /// Index 62, directly after PlayingGameStateIntent in the adjacent pairing pattern.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PlayingGameStateLocked {
        get {
            if (_matcherPlayingGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(62);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPlayingGameStateLocked = matcher;
            }

            return _matcherPlayingGameStateLocked;
        }
    }

    /// <summary>
    /// Index 92, between FindAvailablePlayerActionsIntent (91) and Shuffle (93).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> PositionChangesTemporary {
        get {
            if (_matcherPositionChangesTemporary == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(92);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherPositionChangesTemporary = matcher;
            }

            return _matcherPositionChangesTemporary;
        }
    }

    /// <summary>
    /// Index 72. RadialHit is at 16, so a filter over both needs AllOf(16, 72) or AnyOf(16, 72).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> RadialExplosionWave {
        get {
            if (_matcherRadialExplosionWave == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(72);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherRadialExplosionWave = matcher;
            }

            return _matcherRadialExplosionWave;
        }
    }

    /// <summary>
    /// Index 16, between ConveyorActive (15) and LigtningBuild (17).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> RadialHit {
        get {
            if (_matcherRadialHit == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(16);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherRadialHit = matcher;
            }

            return _matcherRadialHit;
        }
    }

    /// <summary>
    /// Index 12, the last of the consecutive combo indices 9 to 12.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> RainbowCombo {
        get {
            if (_matcherRainbowCombo == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(12);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherRainbowCombo = matcher;
            }

            return _matcherRainbowCombo;
        }
    }

    /// <summary>
    /// Index 63, the intent half of the last adjacent pair in the game-state block.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ReadyGameStateIntent {
        get {
            if (_matcherReadyGameStateIntent == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(63);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherReadyGameStateIntent = matcher;
            }

            return _matcherReadyGameStateIntent;
        }
    }

    /// <summary>
    /// Index 64 closes the 41 to 64 block; FieldGenerationIntent at 65 follows it.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ReadyGameStateLocked {
        get {
            if (_matcherReadyGameStateLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(64);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherReadyGameStateLocked = matcher;
            }

            return _matcherReadyGameStateLocked;
        }
    }

    /// <summary>
    /// Index 89, the middle of the replace run from 88 to 90.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ReplaceElement {
        get {
            if (_matcherReplaceElement == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(89);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherReplaceElement = matcher;
            }

            return _matcherReplaceElement;
        }
    }

    /// <summary>
    /// Index 90, directly after ReplaceElement. StateMatcher.AllOf(89).NoneOf(90) selects entities
    /// holding 89 but not 90.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ReplaceElementLocked {
        get {
            if (_matcherReplaceElementLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(90);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherReplaceElementLocked = matcher;
            }

            return _matcherReplaceElementLocked;
        }
    }

    /// <summary>
    /// Index 18, immediately followed by SelectTargetLocked at 19.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> SelectTarget {
        get {
            if (_matcherSelectTarget == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(18);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherSelectTarget = matcher;
            }

            return _matcherSelectTarget;
        }
    }

    /// <summary>
    /// Index 19. Source (20) and Target (21) come right after it and are separate components.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> SelectTargetLocked {
        get {
            if (_matcherSelectTargetLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(19);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherSelectTargetLocked = matcher;
            }

            return _matcherSelectTargetLocked;
        }
    }

    /// <summary>
    /// Index 37. WaitShowFieldLock comes next at 38 even though the two names are far apart
    /// alphabetically.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> ShowFieldLocked {
        get {
            if (_matcherShowFieldLocked == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(37);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherShowFieldLocked = matcher;
            }

            return _matcherShowFieldLocked;
        }
    }

    /// <summary>
    /// Index 93, between PositionChangesTemporary (92) and Tutorial (94).
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Shuffle {
        get {
            if (_matcherShuffle == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(93);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherShuffle = matcher;
            }

            return _matcherShuffle;
        }
    }

    /// <summary>
    /// Index 20, with Target next at 21. StateMatcher.AllOf(Source, Target) gives one matcher that
    /// requires both.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Source {
        get {
            if (_matcherSource == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(20);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherSource = matcher;
            }

            return _matcherSource;
        }
    }

    /// <summary>
    /// Index 23. The similarly named IntentProcessed is at 73 and is a different component.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> StateProcessed {
        get {
            if (_matcherStateProcessed == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(23);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherStateProcessed = matcher;
            }

            return _matcherStateProcessed;
        }
    }

    /// <summary>
    /// Index 21, directly after Source. AnyOf(20, 21) accepts an entity holding either.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Target {
        get {
            if (_matcherTarget == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(21);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    /// <summary>
    /// Index 94, immediately followed by TutorialLock at 95.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> Tutorial {
        get {
            if (_matcherTutorial == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(94);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherTutorial = matcher;
            }

            return _matcherTutorial;
        }
    }

    /// <summary>
    /// Index 95, the highest number any property here uses. A component added beyond it would need
    /// its own field and getter to get a cached matcher.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> TutorialLock {
        get {
            if (_matcherTutorialLock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(95);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherTutorialLock = matcher;
            }

            return _matcherTutorialLock;
        }
    }

    /// <summary>
    /// Index 80 closes the Lock/Locked run that started at 76, and AdditionalMoves at 81 follows
    /// it.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> UILevelCompletionLock {
        get {
            if (_matcherUILevelCompletionLock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(80);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherUILevelCompletionLock = matcher;
            }

            return _matcherUILevelCompletionLock;
        }
    }

    /// <summary>
    /// Index 38, directly after ShowFieldLocked at 37 and before FinishGame at 39.
    /// </summary>
    public static Entitas.IMatcher<StateEntity> WaitShowFieldLock {
        get {
            if (_matcherWaitShowFieldLock == null) {
                var matcher = (Entitas.Matcher<StateEntity>)Entitas.Matcher<StateEntity>.AllOf(38);
                matcher.componentNames = StateComponentsLookup.componentNames;
                _matcherWaitShowFieldLock = matcher;
            }

            return _matcherWaitShowFieldLock;
        }
    }

    /// <summary>
    /// Builds a new matcher on every call, unlike the cached properties, and this wrapper does not
    /// assign componentNames. For example, AllOf(18, 21) requires both index 18 and index 21 on the
    /// same entity. Callers that rebuild the same filter repeatedly get a separate object each
    /// time.
    /// </summary>
    public static Entitas.IAllOfMatcher<StateEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<StateEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines the indices held by the given matchers into one all-of matcher. Each property above
    /// holds a single index, so AllOf(Source, Target) gives a matcher over 20 and 21, and
    /// AllOf(Destroyed, DestroyLocked) gives one over 13 and 14.
    /// </summary>
    public static Entitas.IAllOfMatcher<StateEntity> AllOf(params Entitas.IMatcher<StateEntity>[] matchers) {
        return Entitas.Matcher<StateEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity passes if it holds at least one of the listed indices, so AnyOf(84, 85) accepts an
    /// entity that has only 85. Like the all-of wrapper, this returns a new matcher and sets no
    /// componentNames.
    /// </summary>
    public static Entitas.IAnyOfMatcher<StateEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<StateEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Merges the given matchers' indices into one any-of matcher. For example, AnyOf(BombCombo,
    /// DynamiteCombo, LineCombo, RainbowCombo) covers indices 9 to 12 and matches an entity holding
    /// any of them.
    /// </summary>
    public static Entitas.IAnyOfMatcher<StateEntity> AnyOf(params Entitas.IMatcher<StateEntity>[] matchers) {
        return Entitas.Matcher<StateEntity>.AnyOf(matchers);
    }
}
