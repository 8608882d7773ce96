/*
 * Supplies Entitas matchers for GameEntity: one per component index in GameComponentsLookup, plus
 * static helpers that build composite AllOf and AnyOf matchers. Each public property builds its
 * matcher lazily through CreateMatcher on first read and stores it in its own private static
 * field, so later reads return that same instance. CreateMatcher wraps a single index in an all-of
 * matcher and attaches the lookup's component-name table to it. The composite helpers forward
 * straight to Matcher<GameEntity> and cache nothing. No call order is required: any property or
 * helper can be used first, and nothing here ever resets a cached field.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;

/// <summary>
/// Coverage tools that honour this attribute leave the whole class out of their reports, including
/// its lazy getters and helpers.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class GameMatcher {
    /// <summary>
    /// Cache for the ActivationLocked getter. It stays null until that property is first read, then
    /// holds the matcher built for GameComponentsLookup.ActivationLocked for the rest of the
    /// process.
    /// </summary>
    private static IMatcher<GameEntity> _matcherActivationLocked;

    /// <summary>
    /// Each cache field is read and written only by the getter with the same name below. Removing
    /// or renaming one means changing exactly that one getter and nothing else in this class.
    /// </summary>
    private static IMatcher<GameEntity> _matcherAnimationIntent;

    private static IMatcher<GameEntity> _matcherAnimationLink;

    private static IMatcher<GameEntity> _matcherAnimationLocked;

    private static IMatcher<GameEntity> _matcherApplyBoosterExplosive;

    private static IMatcher<GameEntity> _matcherApplyBoosterHammer;

    private static IMatcher<GameEntity> _matcherApplyBoosterLocked;

    /// <summary>
    /// Static fields start out null, and that null is the signal the paired getter checks before
    /// building. Any value stored here by other means would be returned as is, without a call to
    /// CreateMatcher.
    /// </summary>
    private static IMatcher<GameEntity> _matcherAuxMatchDemand;

    private static IMatcher<GameEntity> _matcherBarrier;

    private static IMatcher<GameEntity> _matcherBombCombo;

    private static IMatcher<GameEntity> _matcherBonusMoveActivationIntent;

    private static IMatcher<GameEntity> _matcherBonusMoveComboCreationLocked;

    private static IMatcher<GameEntity> _matcherButton;

    private static IMatcher<GameEntity> _matcherCasket;

    private static IMatcher<GameEntity> _matcherCellFallBlock;

    private static IMatcher<GameEntity> _matcherChain;

    private static IMatcher<GameEntity> _matcherChangePositionIntent;

    private static IMatcher<GameEntity> _matcherCollectAnimationIntent;

    private static IMatcher<GameEntity> _matcherCollected;

    private static IMatcher<GameEntity> _matcherColor;

    private static IMatcher<GameEntity> _matcherComboActivateColor;

    private static IMatcher<GameEntity> _matcherComboActivate;

    private static IMatcher<GameEntity> _matcherComboActivationAffected;

    private static IMatcher<GameEntity> _matcherComboMatchCollectAnimationIntent;

    private static IMatcher<GameEntity> _matcherComboSwapActivatable;

    private static IMatcher<GameEntity> _matcherComboSwapWithColorActivatable;

    private static IMatcher<GameEntity> _matcherComboTouchActivatable;

    private static IMatcher<GameEntity> _matcherConveyorCell;

    private static IMatcher<GameEntity> _matcherConveyor;

    private static IMatcher<GameEntity> _matcherConveyorNextPosition;

    private static IMatcher<GameEntity> _matcherConveyorPlate;

    private static IMatcher<GameEntity> _matcherCoverLayer;

    private static IMatcher<GameEntity> _matcherCrate;

    private static IMatcher<GameEntity> _matcherCrystal;

    /// <summary>
    /// DestroyAnimationLock and the DestroyAnimationLocked field below are two separate caches tied
    /// to two separate lookup indices. Swapping them would make one getter hand out the other
    /// component's matcher.
    /// </summary>
    private static IMatcher<GameEntity> _matcherDestroyAnimationLock;

    private static IMatcher<GameEntity> _matcherDestroyAnimationLocked;

    private static IMatcher<GameEntity> _matcherDestroyed;

    private static IMatcher<GameEntity> _matcherDestroyLocked;

    private static IMatcher<GameEntity> _matcherDisableAppearAnimation;

    private static IMatcher<GameEntity> _matcherDynamiteCombo;

    private static IMatcher<GameEntity> _matcherEntryLine;

    private static IMatcher<GameEntity> _matcherExplosiveWaveBlock;

    private static IMatcher<GameEntity> _matcherFallable;

    /// <summary>
    /// FallableLocked has its own cache apart from Fallable. The two matchers test different
    /// component indices and never share an instance.
    /// </summary>
    private static IMatcher<GameEntity> _matcherFallableLocked;

    private static IMatcher<GameEntity> _matcherFallAnimation;

    private static IMatcher<GameEntity> _matcherFallAnimationLocked;

    private static IMatcher<GameEntity> _matcherFallen;

    private static IMatcher<GameEntity> _matcherFallingPath;

    private static IMatcher<GameEntity> _matcherFallLocked;

    private static IMatcher<GameEntity> _matcherField;

    private static IMatcher<GameEntity> _matcherFieldElement;

    private static IMatcher<GameEntity> _matcherFieldFallLock;

    private static IMatcher<GameEntity> _matcherFieldIdle;

    private static IMatcher<GameEntity> _matcherFieldStructureLayer;

    private static IMatcher<GameEntity> _matcherFollower;

    private static IMatcher<GameEntity> _matcherFollowLink;

    private static IMatcher<GameEntity> _matcherGameData;

    private static IMatcher<GameEntity> _matcherGenerated;

    private static IMatcher<GameEntity> _matcherGeneratedDestroyed;

    private static IMatcher<GameEntity> _matcherGlass;

    private static IMatcher<GameEntity> _matcherGoalElementCollectAnimationIntent;

    private static IMatcher<GameEntity> _matcherGoalElement;

    private static IMatcher<GameEntity> _matcherHealth;

    private static IMatcher<GameEntity> _matcherHealthLoss;

    private static IMatcher<GameEntity> _matcherHitByMatchAdjacency;

    private static IMatcher<GameEntity> _matcherHit;

    private static IMatcher<GameEntity> _matcherHitMatchedGridLocked;

    private static IMatcher<GameEntity> _matcherIce;

    /// <summary>
    /// Backs the Id matcher. Like every matcher here, it tests only whether an entity has the
    /// component, not what value the component holds.
    /// </summary>
    private static IMatcher<GameEntity> _matcherId;

    private static IMatcher<GameEntity> _matcherKey;

    private static IMatcher<GameEntity> _matcherLightningGenerate;

    private static IMatcher<GameEntity> _matcherLineCombo;

    private static IMatcher<GameEntity> _matcherLoseHealthAnimationIntent;

    private static IMatcher<GameEntity> _matcherMainLayer;

    private static IMatcher<GameEntity> _matcherMatchable;

    private static IMatcher<GameEntity> _matcherMatchDemand;

    private static IMatcher<GameEntity> _matcherMatchedCombo;

    private static IMatcher<GameEntity> _matcherMatched;

    private static IMatcher<GameEntity> _matcherMatchId;

    private static IMatcher<GameEntity> _matcherMatchLocked;

    private static IMatcher<GameEntity> _matcherPermitSelection;

    private static IMatcher<GameEntity> _matcherPosition;

    private static IMatcher<GameEntity> _matcherPotentialMatchDemand;

    private static IMatcher<GameEntity> _matcherRainbowCombo;

    private static IMatcher<GameEntity> _matcherRandomElement;

    private static IMatcher<GameEntity> _matcherReachBottomCollect;

    private static IMatcher<GameEntity> _matcherRenderPositionLocked;

    private static IMatcher<GameEntity> _matcherReplaced;

    private static IMatcher<GameEntity> _matcherRock;

    private static IMatcher<GameEntity> _matcherSameSwapActivatable;

    private static IMatcher<GameEntity> _matcherSelectable;

    private static IMatcher<GameEntity> _matcherSelected;

    private static IMatcher<GameEntity> _matcherShuffleAnimationIntent;

    private static IMatcher<GameEntity> _matcherShuffleIgnore;

    private static IMatcher<GameEntity> _matcherSize;

    private static IMatcher<GameEntity> _matcherSpace;

    private static IMatcher<GameEntity> _matcherSpendBonusMoveLocked;

    private static IMatcher<GameEntity> _matcherSpendBooster;

    private static IMatcher<GameEntity> _matcherStatuette;

    private static IMatcher<GameEntity> _matcherStatuetteHead;

    private static IMatcher<GameEntity> _matcherStructureLowerPosition;

    private static IMatcher<GameEntity> _matcherStructureUpperPosition;

    private static IMatcher<GameEntity> _matcherSubstrateLayer;

    private static IMatcher<GameEntity> _matcherSuperComboActivate;

    private static IMatcher<GameEntity> _matcherSuperCombo;

    private static IMatcher<GameEntity> _matcherSwapCanceled;

    private static IMatcher<GameEntity> _matcherSwapComboMarker;

    private static IMatcher<GameEntity> _matcherSwapIntent;

    private static IMatcher<GameEntity> _matcherSwapIntentLocked;

    private static IMatcher<GameEntity> _matcherSwappable;

    private static IMatcher<GameEntity> _matcherSwapSucceed;

    private static IMatcher<GameEntity> _matcherTarget;

    private static IMatcher<GameEntity> _matcherTargetLocked;

    private static IMatcher<GameEntity> _matcherTopDownHit;

    private static IMatcher<GameEntity> _matcherTurnComplete;

    private static IMatcher<GameEntity> _matcherTurnCounter;

    private static IMatcher<GameEntity> _matcherUpdateViewPosition;

    private static IMatcher<GameEntity> _matcherViewCreationLocked;

    private static IMatcher<GameEntity> _matcherViewElement;

    /// <summary>
    /// Last cache field. From ActivationLocked down to this one, each field has one getter below
    /// that uses the GameComponentsLookup entry with the same name.
    /// </summary>
    private static IMatcher<GameEntity> _matcherViewLess;

    /// <summary>
    /// The ??= operator calls CreateMatcher only while the field is null. The first read stores the
    /// new matcher, and every later read returns that stored instance, so two reads of
    /// ActivationLocked give the very same object.
    /// </summary>
    public static IMatcher<GameEntity> ActivationLocked => _matcherActivationLocked ??= CreateMatcher(GameComponentsLookup.ActivationLocked);

    /// <summary>
    /// Built from a single index, so this matcher accepts any entity holding AnimationIntent,
    /// whatever other components it carries.
    /// </summary>
    public static IMatcher<GameEntity> AnimationIntent => _matcherAnimationIntent ??= CreateMatcher(GameComponentsLookup.AnimationIntent);

    public static IMatcher<GameEntity> AnimationLink => _matcherAnimationLink ??= CreateMatcher(GameComponentsLookup.AnimationLink);

    public static IMatcher<GameEntity> AnimationLocked => _matcherAnimationLocked ??= CreateMatcher(GameComponentsLookup.AnimationLocked);

    /// <summary>
    /// ApplyBoosterExplosive and ApplyBoosterHammer are distinct indices. To accept an entity
    /// carrying either one, combine the two with AnyOf(ApplyBoosterExplosive, ApplyBoosterHammer)
    /// rather than adding another cached property.
    /// </summary>
    public static IMatcher<GameEntity> ApplyBoosterExplosive => _matcherApplyBoosterExplosive ??= CreateMatcher(GameComponentsLookup.ApplyBoosterExplosive);

    public static IMatcher<GameEntity> ApplyBoosterHammer => _matcherApplyBoosterHammer ??= CreateMatcher(GameComponentsLookup.ApplyBoosterHammer);

    /// <summary>
    /// Getters are independent of one another. Reading this one neither builds nor touches the
    /// cache of any other matcher.
    /// </summary>
    public static IMatcher<GameEntity> ApplyBoosterLocked => _matcherApplyBoosterLocked ??= CreateMatcher(GameComponentsLookup.ApplyBoosterLocked);

    public static IMatcher<GameEntity> AuxMatchDemand => _matcherAuxMatchDemand ??= CreateMatcher(GameComponentsLookup.AuxMatchDemand);

    public static IMatcher<GameEntity> Barrier => _matcherBarrier ??= CreateMatcher(GameComponentsLookup.Barrier);

    public static IMatcher<GameEntity> BombCombo => _matcherBombCombo ??= CreateMatcher(GameComponentsLookup.BombCombo);

    public static IMatcher<GameEntity> BonusMoveActivationIntent => _matcherBonusMoveActivationIntent ??= CreateMatcher(GameComponentsLookup.BonusMoveActivationIntent);

    public static IMatcher<GameEntity> BonusMoveComboCreationLocked => _matcherBonusMoveComboCreationLocked ??= CreateMatcher(GameComponentsLookup.BonusMoveComboCreationLocked);

    public static IMatcher<GameEntity> Button => _matcherButton ??= CreateMatcher(GameComponentsLookup.Button);

    public static IMatcher<GameEntity> Casket => _matcherCasket ??= CreateMatcher(GameComponentsLookup.Casket);

    public static IMatcher<GameEntity> CellFallBlock => _matcherCellFallBlock ??= CreateMatcher(GameComponentsLookup.CellFallBlock);

    public static IMatcher<GameEntity> Chain => _matcherChain ??= CreateMatcher(GameComponentsLookup.Chain);

    public static IMatcher<GameEntity> ChangePositionIntent => _matcherChangePositionIntent ??= CreateMatcher(GameComponentsLookup.ChangePositionIntent);

    public static IMatcher<GameEntity> CollectAnimationIntent => _matcherCollectAnimationIntent ??= CreateMatcher(GameComponentsLookup.CollectAnimationIntent);

    public static IMatcher<GameEntity> Collected => _matcherCollected ??= CreateMatcher(GameComponentsLookup.Collected);

    /// <summary>
    /// Matches on the presence of the Color component only. Any filtering by a particular colour
    /// value has to be done by the caller on the matched entities.
    /// </summary>
    public static IMatcher<GameEntity> Color => _matcherColor ??= CreateMatcher(GameComponentsLookup.Color);

    /// <summary>
    /// ComboActivateColor and the ComboActivate getter below are separate indices. An entity that
    /// has only one of them passes only that one matcher.
    /// </summary>
    public static IMatcher<GameEntity> ComboActivateColor => _matcherComboActivateColor ??= CreateMatcher(GameComponentsLookup.ComboActivateColor);

    public static IMatcher<GameEntity> ComboActivate => _matcherComboActivate ??= CreateMatcher(GameComponentsLookup.ComboActivate);

    public static IMatcher<GameEntity> ComboActivationAffected => _matcherComboActivationAffected ??= CreateMatcher(GameComponentsLookup.ComboActivationAffected);

    public static IMatcher<GameEntity> ComboMatchCollectAnimationIntent => _matcherComboMatchCollectAnimationIntent ??= CreateMatcher(GameComponentsLookup.ComboMatchCollectAnimationIntent);

    public static IMatcher<GameEntity> ComboSwapActivatable => _matcherComboSwapActivatable ??= CreateMatcher(GameComponentsLookup.ComboSwapActivatable);

    public static IMatcher<GameEntity> ComboSwapWithColorActivatable => _matcherComboSwapWithColorActivatable ??= CreateMatcher(GameComponentsLookup.ComboSwapWithColorActivatable);

    public static IMatcher<GameEntity> ComboTouchActivatable => _matcherComboTouchActivatable ??= CreateMatcher(GameComponentsLookup.ComboTouchActivatable);

    public static IMatcher<GameEntity> ConveyorCell => _matcherConveyorCell ??= CreateMatcher(GameComponentsLookup.ConveyorCell);

    public static IMatcher<GameEntity> Conveyor => _matcherConveyor ??= CreateMatcher(GameComponentsLookup.Conveyor);

    public static IMatcher<GameEntity> ConveyorNextPosition => _matcherConveyorNextPosition ??= CreateMatcher(GameComponentsLookup.ConveyorNextPosition);

    public static IMatcher<GameEntity> ConveyorPlate => _matcherConveyorPlate ??= CreateMatcher(GameComponentsLookup.ConveyorPlate);

    public static IMatcher<GameEntity> CoverLayer => _matcherCoverLayer ??= CreateMatcher(GameComponentsLookup.CoverLayer);

    public static IMatcher<GameEntity> Crate => _matcherCrate ??= CreateMatcher(GameComponentsLookup.Crate);

    public static IMatcher<GameEntity> Crystal => _matcherCrystal ??= CreateMatcher(GameComponentsLookup.Crystal);

    /// <summary>
    /// Reads and fills _matcherDestroyAnimationLock only. The similarly named
    /// DestroyAnimationLocked getter two entries down keeps its own cache.
    /// </summary>
    public static IMatcher<GameEntity> DestroyAnimationLock => _matcherDestroyAnimationLock ??= CreateMatcher(GameComponentsLookup.DestroyAnimationLock);

    public static IMatcher<GameEntity> DestroyAnimationLocked => _matcherDestroyAnimationLocked ??= CreateMatcher(GameComponentsLookup.DestroyAnimationLocked);

    /// <summary>
    /// A composite can rule entities out with this matcher, for example
    /// AllOf(Position).NoneOf(Destroyed), which keeps entities that have Position and lack
    /// Destroyed.
    /// </summary>
    public static IMatcher<GameEntity> Destroyed => _matcherDestroyed ??= CreateMatcher(GameComponentsLookup.Destroyed);

    public static IMatcher<GameEntity> DestroyLocked => _matcherDestroyLocked ??= CreateMatcher(GameComponentsLookup.DestroyLocked);

    public static IMatcher<GameEntity> DisableAppearAnimation => _matcherDisableAppearAnimation ??= CreateMatcher(GameComponentsLookup.DisableAppearAnimation);

    public static IMatcher<GameEntity> DynamiteCombo => _matcherDynamiteCombo ??= CreateMatcher(GameComponentsLookup.DynamiteCombo);

    public static IMatcher<GameEntity> EntryLine => _matcherEntryLine ??= CreateMatcher(GameComponentsLookup.EntryLine);

    public static IMatcher<GameEntity> ExplosiveWaveBlock => _matcherExplosiveWaveBlock ??= CreateMatcher(GameComponentsLookup.ExplosiveWaveBlock);

    /// <summary>
    /// Fallable and FallableLocked can be combined. AllOf(Fallable).NoneOf(FallableLocked) selects
    /// entities that carry the first component but not the second.
    /// </summary>
    public static IMatcher<GameEntity> Fallable => _matcherFallable ??= CreateMatcher(GameComponentsLookup.Fallable);

    public static IMatcher<GameEntity> FallableLocked => _matcherFallableLocked ??= CreateMatcher(GameComponentsLookup.FallableLocked);

    public static IMatcher<GameEntity> FallAnimation => _matcherFallAnimation ??= CreateMatcher(GameComponentsLookup.FallAnimation);

    public static IMatcher<GameEntity> FallAnimationLocked => _matcherFallAnimationLocked ??= CreateMatcher(GameComponentsLookup.FallAnimationLocked);

    public static IMatcher<GameEntity> Fallen => _matcherFallen ??= CreateMatcher(GameComponentsLookup.Fallen);

    public static IMatcher<GameEntity> FallingPath => _matcherFallingPath ??= CreateMatcher(GameComponentsLookup.FallingPath);

    public static IMatcher<GameEntity> FallLocked => _matcherFallLocked ??= CreateMatcher(GameComponentsLookup.FallLocked);

    /// <summary>
    /// Field and FieldElement are different indices. An entity with only FieldElement does not pass
    /// this matcher.
    /// </summary>
    public static IMatcher<GameEntity> Field => _matcherField ??= CreateMatcher(GameComponentsLookup.Field);

    public static IMatcher<GameEntity> FieldElement => _matcherFieldElement ??= CreateMatcher(GameComponentsLookup.FieldElement);

    public static IMatcher<GameEntity> FieldFallLock => _matcherFieldFallLock ??= CreateMatcher(GameComponentsLookup.FieldFallLock);

    public static IMatcher<GameEntity> FieldIdle => _matcherFieldIdle ??= CreateMatcher(GameComponentsLookup.FieldIdle);

    public static IMatcher<GameEntity> FieldStructureLayer => _matcherFieldStructureLayer ??= CreateMatcher(GameComponentsLookup.FieldStructureLayer);

    public static IMatcher<GameEntity> Follower => _matcherFollower ??= CreateMatcher(GameComponentsLookup.Follower);

    public static IMatcher<GameEntity> FollowLink => _matcherFollowLink ??= CreateMatcher(GameComponentsLookup.FollowLink);

    public static IMatcher<GameEntity> GameData => _matcherGameData ??= CreateMatcher(GameComponentsLookup.GameData);

    public static IMatcher<GameEntity> Generated => _matcherGenerated ??= CreateMatcher(GameComponentsLookup.Generated);

    public static IMatcher<GameEntity> GeneratedDestroyed => _matcherGeneratedDestroyed ??= CreateMatcher(GameComponentsLookup.GeneratedDestroyed);

    public static IMatcher<GameEntity> Glass => _matcherGlass ??= CreateMatcher(GameComponentsLookup.Glass);

    public static IMatcher<GameEntity> GoalElementCollectAnimationIntent => _matcherGoalElementCollectAnimationIntent ??= CreateMatcher(GameComponentsLookup.GoalElementCollectAnimationIntent);

    public static IMatcher<GameEntity> GoalElement => _matcherGoalElement ??= CreateMatcher(GameComponentsLookup.GoalElement);

    /// <summary>
    /// Health and HealthLoss are separate components. AllOf(Health, HealthLoss) accepts only
    /// entities that carry both at once.
    /// </summary>
    public static IMatcher<GameEntity> Health => _matcherHealth ??= CreateMatcher(GameComponentsLookup.Health);

    public static IMatcher<GameEntity> HealthLoss => _matcherHealthLoss ??= CreateMatcher(GameComponentsLookup.HealthLoss);

    public static IMatcher<GameEntity> HitByMatchAdjacency => _matcherHitByMatchAdjacency ??= CreateMatcher(GameComponentsLookup.HitByMatchAdjacency);

    public static IMatcher<GameEntity> Hit => _matcherHit ??= CreateMatcher(GameComponentsLookup.Hit);

    public static IMatcher<GameEntity> HitMatchedGridLocked => _matcherHitMatchedGridLocked ??= CreateMatcher(GameComponentsLookup.HitMatchedGridLocked);

    public static IMatcher<GameEntity> Ice => _matcherIce ??= CreateMatcher(GameComponentsLookup.Ice);

    /// <summary>
    /// Matches any entity that has an Id component. Finding one entity by a specific id value is
    /// outside what this matcher can express.
    /// </summary>
    public static IMatcher<GameEntity> Id => _matcherId ??= CreateMatcher(GameComponentsLookup.Id);

    public static IMatcher<GameEntity> Key => _matcherKey ??= CreateMatcher(GameComponentsLookup.Key);

    public static IMatcher<GameEntity> LightningGenerate => _matcherLightningGenerate ??= CreateMatcher(GameComponentsLookup.LightningGenerate);

    public static IMatcher<GameEntity> LineCombo => _matcherLineCombo ??= CreateMatcher(GameComponentsLookup.LineCombo);

    public static IMatcher<GameEntity> LoseHealthAnimationIntent => _matcherLoseHealthAnimationIntent ??= CreateMatcher(GameComponentsLookup.LoseHealthAnimationIntent);

    public static IMatcher<GameEntity> MainLayer => _matcherMainLayer ??= CreateMatcher(GameComponentsLookup.MainLayer);

    public static IMatcher<GameEntity> Matchable => _matcherMatchable ??= CreateMatcher(GameComponentsLookup.Matchable);

    public static IMatcher<GameEntity> MatchDemand => _matcherMatchDemand ??= CreateMatcher(GameComponentsLookup.MatchDemand);

    public static IMatcher<GameEntity> MatchedCombo => _matcherMatchedCombo ??= CreateMatcher(GameComponentsLookup.MatchedCombo);

    public static IMatcher<GameEntity> Matched => _matcherMatched ??= CreateMatcher(GameComponentsLookup.Matched);

    public static IMatcher<GameEntity> MatchId => _matcherMatchId ??= CreateMatcher(GameComponentsLookup.MatchId);

    public static IMatcher<GameEntity> MatchLocked => _matcherMatchLocked ??= CreateMatcher(GameComponentsLookup.MatchLocked);

    public static IMatcher<GameEntity> PermitSelection => _matcherPermitSelection ??= CreateMatcher(GameComponentsLookup.PermitSelection);

    /// <summary>
    /// Often a building block for composites. AllOf(Position, Fallable) merges both indices, so an
    /// entity passes only if it has both components; having just one is not enough.
    /// </summary>
    public static IMatcher<GameEntity> Position => _matcherPosition ??= CreateMatcher(GameComponentsLookup.Position);

    public static IMatcher<GameEntity> PotentialMatchDemand => _matcherPotentialMatchDemand ??= CreateMatcher(GameComponentsLookup.PotentialMatchDemand);

    public static IMatcher<GameEntity> RainbowCombo => _matcherRainbowCombo ??= CreateMatcher(GameComponentsLookup.RainbowCombo);

    public static IMatcher<GameEntity> RandomElement => _matcherRandomElement ??= CreateMatcher(GameComponentsLookup.RandomElement);

    public static IMatcher<GameEntity> ReachBottomCollect => _matcherReachBottomCollect ??= CreateMatcher(GameComponentsLookup.ReachBottomCollect);

    public static IMatcher<GameEntity> RenderPositionLocked => _matcherRenderPositionLocked ??= CreateMatcher(GameComponentsLookup.RenderPositionLocked);

    public static IMatcher<GameEntity> Replaced => _matcherReplaced ??= CreateMatcher(GameComponentsLookup.Replaced);

    public static IMatcher<GameEntity> Rock => _matcherRock ??= CreateMatcher(GameComponentsLookup.Rock);

    public static IMatcher<GameEntity> SameSwapActivatable => _matcherSameSwapActivatable ??= CreateMatcher(GameComponentsLookup.SameSwapActivatable);

    public static IMatcher<GameEntity> Selectable => _matcherSelectable ??= CreateMatcher(GameComponentsLookup.Selectable);

    public static IMatcher<GameEntity> Selected => _matcherSelected ??= CreateMatcher(GameComponentsLookup.Selected);

    public static IMatcher<GameEntity> ShuffleAnimationIntent => _matcherShuffleAnimationIntent ??= CreateMatcher(GameComponentsLookup.ShuffleAnimationIntent);

    public static IMatcher<GameEntity> ShuffleIgnore => _matcherShuffleIgnore ??= CreateMatcher(GameComponentsLookup.ShuffleIgnore);

    public static IMatcher<GameEntity> Size => _matcherSize ??= CreateMatcher(GameComponentsLookup.Size);

    public static IMatcher<GameEntity> Space => _matcherSpace ??= CreateMatcher(GameComponentsLookup.Space);

    public static IMatcher<GameEntity> SpendBonusMoveLocked => _matcherSpendBonusMoveLocked ??= CreateMatcher(GameComponentsLookup.SpendBonusMoveLocked);

    public static IMatcher<GameEntity> SpendBooster => _matcherSpendBooster ??= CreateMatcher(GameComponentsLookup.SpendBooster);

    public static IMatcher<GameEntity> Statuette => _matcherStatuette ??= CreateMatcher(GameComponentsLookup.Statuette);

    public static IMatcher<GameEntity> StatuetteHead => _matcherStatuetteHead ??= CreateMatcher(GameComponentsLookup.StatuetteHead);

    public static IMatcher<GameEntity> StructureLowerPosition => _matcherStructureLowerPosition ??= CreateMatcher(GameComponentsLookup.StructureLowerPosition);

    public static IMatcher<GameEntity> StructureUpperPosition => _matcherStructureUpperPosition ??= CreateMatcher(GameComponentsLookup.StructureUpperPosition);

    public static IMatcher<GameEntity> SubstrateLayer => _matcherSubstrateLayer ??= CreateMatcher(GameComponentsLookup.SubstrateLayer);

    public static IMatcher<GameEntity> SuperComboActivate => _matcherSuperComboActivate ??= CreateMatcher(GameComponentsLookup.SuperComboActivate);

    public static IMatcher<GameEntity> SuperCombo => _matcherSuperCombo ??= CreateMatcher(GameComponentsLookup.SuperCombo);

    public static IMatcher<GameEntity> SwapCanceled => _matcherSwapCanceled ??= CreateMatcher(GameComponentsLookup.SwapCanceled);

    public static IMatcher<GameEntity> SwapComboMarker => _matcherSwapComboMarker ??= CreateMatcher(GameComponentsLookup.SwapComboMarker);

    /// <summary>
    /// SwapIntent and SwapIntentLocked below have independent caches. Reading one never creates the
    /// other's matcher.
    /// </summary>
    public static IMatcher<GameEntity> SwapIntent => _matcherSwapIntent ??= CreateMatcher(GameComponentsLookup.SwapIntent);

    public static IMatcher<GameEntity> SwapIntentLocked => _matcherSwapIntentLocked ??= CreateMatcher(GameComponentsLookup.SwapIntentLocked);

    public static IMatcher<GameEntity> Swappable => _matcherSwappable ??= CreateMatcher(GameComponentsLookup.Swappable);

    public static IMatcher<GameEntity> SwapSucceed => _matcherSwapSucceed ??= CreateMatcher(GameComponentsLookup.SwapSucceed);

    public static IMatcher<GameEntity> Target => _matcherTarget ??= CreateMatcher(GameComponentsLookup.Target);

    public static IMatcher<GameEntity> TargetLocked => _matcherTargetLocked ??= CreateMatcher(GameComponentsLookup.TargetLocked);

    public static IMatcher<GameEntity> TopDownHit => _matcherTopDownHit ??= CreateMatcher(GameComponentsLookup.TopDownHit);

    public static IMatcher<GameEntity> TurnComplete => _matcherTurnComplete ??= CreateMatcher(GameComponentsLookup.TurnComplete);

    public static IMatcher<GameEntity> TurnCounter => _matcherTurnCounter ??= CreateMatcher(GameComponentsLookup.TurnCounter);

    public static IMatcher<GameEntity> UpdateViewPosition => _matcherUpdateViewPosition ??= CreateMatcher(GameComponentsLookup.UpdateViewPosition);

    public static IMatcher<GameEntity> ViewCreationLocked => _matcherViewCreationLocked ??= CreateMatcher(GameComponentsLookup.ViewCreationLocked);

    public static IMatcher<GameEntity> ViewElement => _matcherViewElement ??= CreateMatcher(GameComponentsLookup.ViewElement);

    /// <summary>
    /// Last cached getter. Like all the others, it passes its lookup index to CreateMatcher just
    /// once per process, on the first read that finds the field null.
    /// </summary>
    public static IMatcher<GameEntity> ViewLess => _matcherViewLess ??= CreateMatcher(GameComponentsLookup.ViewLess);

    /// <summary>
    /// Builds the single-component matcher that every cached getter stores. The index comes from
    /// GameComponentsLookup, and the result accepts entities that have that one component.
    /// </summary>
    private static IMatcher<GameEntity> CreateMatcher(int index) {
        // AllOf returns an interface type, so the result is cast to the concrete
        // Matcher<GameEntity> to reach componentNames. If AllOf ever returned another
        // implementation, this explicit cast would throw InvalidCastException on the first read of
        // the getter.
        var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(index);
        // Assigning the array stores a reference to the lookup's array, so every cached matcher
        // points at the same names table. Index i is meant to line up with name i, which lets the
        // matcher print component names instead of bare numbers.
        matcher.componentNames = GameComponentsLookup.componentNames;
        // The calling getter's ??= stores this result, so this method runs at most once per cache
        // field as long as it returns a non-null matcher.
        return matcher;
    }

    /// <summary>
    /// Combines raw component indices, for example AllOf(GameComponentsLookup.Position,
    /// GameComponentsLookup.Fallable). Unlike the getters, nothing here caches the result or sets
    /// componentNames, so repeated calls are not reused through this class.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, usually the cached getters, into one all-of matcher that needs
    /// every component of every given matcher. NoneOf can then be chained on the returned
    /// IAllOfMatcher to exclude components.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers) {
        return Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of form over raw indices: an entity passes when it has at least one listed component. As
    /// with AllOf above, the result is neither cached nor given componentNames here.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of form over matchers, for example AnyOf(ApplyBoosterExplosive, ApplyBoosterHammer),
    /// which accepts an entity holding either component. The result is passed straight back,
    /// uncached.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params IMatcher<GameEntity>[] matchers) {
        return Matcher<GameEntity>.AnyOf(matchers);
    }
}
