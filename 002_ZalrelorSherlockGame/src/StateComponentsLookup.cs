/*
 * Assigns every component of the state context a fixed integer slot and keeps three parallel
 * tables for it: the named constants, componentNames and componentTypes, where position N in each
 * array belongs to the constant whose value is N. Entitas contexts are built from a component
 * count plus name and type tables of this shape, and entities then reach components by slot rather
 * than by type. TotalComponents closes the range, so the constants run from 0 to 95 with no gaps.
 * Adding, removing or renaming a component means changing all three tables in step, and any slot
 * number held elsewhere shifts with them.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Static and stateless: nothing here is computed at run time, so the tables are only as correct as
/// their alignment with each other. Entries run in alphabetical order of each type's full name,
/// ignoring letter case. That is why the global-namespace types come first, and why inserting a
/// component in the middle renumbers every later slot.
/// </summary>
public static class StateComponentsLookup {

    /// <summary>
    /// Slots 0 and 1 are the only types in this table listed without a namespace, which places them
    /// ahead of everything under Zalrelor in the alphabetical order.
    /// </summary>
    public const int AnyBonusCoinsListener = 0;
    public const int AnyGoalsCompletedListener = 1;
    /// <summary>
    /// Worked lookup: Color is 2, so componentNames[2] is "Color" and componentTypes[2] is
    /// ColorComponent; every constant resolves the same way, by using its value as the array
    /// position.
    /// </summary>
    public const int Color = 2;
    /// <summary>
    /// DisableAppearAnimation comes from Common.Animation, a different namespace from the two
    /// GameFeature.Animation types that follow, so a similar name does not mean a shared folder.
    /// </summary>
    public const int DisableAppearAnimation = 3;
    /// <summary>
    /// Slots 4 to 23 hold the types under the GameFeature namespace, grouped by subfolder from
    /// Animation through to State.
    /// </summary>
    public const int AnimationLink = 4;
    /// <summary>
    /// AnimationLocked is slot 5 here but slot 1 in ViewComponentsLookup, although both tables list
    /// the same AnimationLockedComponent type; a slot number is only meaningful together with the
    /// lookup it came from.
    /// </summary>
    public const int AnimationLocked = 5;
    public const int ExplosiveWaveBlock = 6;
    public const int BonusCoins = 7;
    public const int CollectedCoins = 8;
    /// <summary>
    /// Slots 9 to 12 are the four types from the Combo subfolder, kept contiguous because their
    /// full names share that prefix.
    /// </summary>
    public const int BombCombo = 9;
    public const int DynamiteCombo = 10;
    public const int LineCombo = 11;
    public const int RainbowCombo = 12;
    /// <summary>
    /// Destroyed uses the same DestroyedComponent type as ViewComponentsLookup, where it is slot 2
    /// instead of 13, so state and view entities hold it at different positions.
    /// </summary>
    public const int Destroyed = 13;
    public const int DestroyLocked = 14;
    public const int ConveyorActive = 15;
    public const int RadialHit = 16;
    public const int LigtningBuild = 17;
    /// <summary>
    /// Slots 18 to 21 come from GameFeature.Replace, while ElementReplaced, ReplaceElement and
    /// ReplaceElementLocked at 88 to 90 come from StateFeature.Replace; the two Replace folders sit
    /// far apart in slot order.
    /// </summary>
    public const int SelectTarget = 18;
    public const int SelectTargetLocked = 19;
    public const int Source = 20;
    public const int Target = 21;
    /// <summary>
    /// GameplayPause and StateProcessed come from GameFeature.State, not from the StateFeature
    /// block that starts two slots later.
    /// </summary>
    public const int GameplayPause = 22;
    public const int StateProcessed = 23;
    /// <summary>
    /// Id sits between the GameFeature and StateFeature blocks because IdComponent is declared
    /// directly in the Component namespace; ViewComponentsLookup lists the same type at slot 5.
    /// </summary>
    public const int Id = 24;
    /// <summary>
    /// From slot 25 to slot 95, every type comes from the StateFeature namespace, ordered by
    /// subfolder from Accumulate to Tutorial.
    /// </summary>
    public const int AccumulateActivation = 25;
    public const int Action = 26;
    public const int AvailablePlayerAction = 27;
    public const int Bonus = 28;
    public const int ActiveBooster = 29;
    public const int PassiveBoosterBombs = 30;
    public const int PassiveBoosterMoves = 31;
    public const int PassiveBoosterRainbow = 32;
    public const int BuildElement = 33;
    public const int BuildLocked = 34;
    public const int Explode = 35;
    public const int FieldStructureChanged = 36;
    public const int ShowFieldLocked = 37;
    public const int WaitShowFieldLock = 38;
    public const int FinishGame = 39;
    /// <summary>
    /// FinishGameReason follows FinishGame even though its type is declared directly in
    /// StateFeature rather than in the Finish subfolder, so a slot cannot always be found by folder
    /// alone.
    /// </summary>
    public const int FinishGameReason = 40;
    /// <summary>
    /// Slots 41 to 64 cover the Game subfolder. Most entries there come in adjacent Intent and
    /// Locked pairs sharing a prefix, such as 41 and 42. The exceptions are the FieldIdle pair,
    /// GameState and LevelGoalsWindowOpened.
    /// </summary>
    public const int BonusActivationGameStateIntent = 41;
    public const int BonusActivationGameStateLocked = 42;
    public const int BoosterActivatingGameStateIntent = 43;
    public const int BoosterActivatingGameStateLocked = 44;
    public const int FailedGameStateIntent = 45;
    public const int FailedGameStateLocked = 46;
    public const int FieldIdleAffect = 47;
    public const int FieldIdleIntent = 48;
    public const int FinishedGameStateIntent = 49;
    public const int FinishedGameStateLocked = 50;
    public const int GameState = 51;
    public const int GoalsCompletedGameStateIntent = 52;
    public const int GoalsCompletedGameStateLocked = 53;
    public const int LeaveGameStateIntent = 54;
    public const int LeaveGameStateIntentLocked = 55;
    public const int LevelGoalsWindowOpened = 56;
    public const int OutOfMovesGameStateIntent = 57;
    public const int OutOfMovesGameStateLocked = 58;
    public const int PassiveBoostersGameStateIntent = 59;
    public const int PassiveBoostersGameStateLocked = 60;
    public const int PlayingGameStateIntent = 61;
    public const int PlayingGameStateLocked = 62;
    public const int ReadyGameStateIntent = 63;
    public const int ReadyGameStateLocked = 64;
    public const int FieldGenerationIntent = 65;
    public const int Goals = 66;
    public const int GoalsCompleted = 67;
    public const int HintAnimationIntent = 68;
    public const int HintDisplayLocked = 69;
    public const int HitApplied = 70;
    public const int HitIntent = 71;
    public const int RadialExplosionWave = 72;
    /// <summary>
    /// IntentProcessed and Level are declared directly in StateFeature, yet their slots fall
    /// between the Hit and Lightning subfolders because the ordering goes by full name.
    /// </summary>
    public const int IntentProcessed = 73;
    public const int Level = 74;
    public const int LightningFly = 75;
    public const int AnimationFieldFallLock = 76;
    /// <summary>
    /// BonusActivationLocked is the one state entry whose type name has no Component suffix, so the
    /// constant and the type share exactly the same name; it is a separate slot from
    /// BonusActivationGameStateLocked at 42.
    /// </summary>
    public const int BonusActivationLocked = 77;
    public const int ConveyorStartLocked = 78;
    public const int FieldViewActiveLock = 79;
    public const int UILevelCompletionLock = 80;
    /// <summary>
    /// AdditionalMoves precedes AddMoves, which shows that the ordering compares letters without
    /// regard to case; a plain ordinal comparison would put the capital M first.
    /// </summary>
    public const int AdditionalMoves = 81;
    public const int AddMoves = 82;
    public const int MovesState = 83;
    public const int OutOfMoves = 84;
    public const int OutOfMovesLocked = 85;
    public const int PlayerActionFilter = 86;
    public const int ColorProbability = 87;
    public const int ElementReplaced = 88;
    public const int ReplaceElement = 89;
    public const int ReplaceElementLocked = 90;
    public const int FindAvailablePlayerActionsIntent = 91;
    public const int PositionChangesTemporary = 92;
    public const int Shuffle = 93;
    public const int Tutorial = 94;
    /// <summary>
    /// TutorialLock is the last slot, 95, one below TotalComponents.
    /// </summary>
    public const int TutorialLock = 95;

    /// <summary>
    /// Must equal the highest slot plus one, and the length of both arrays below, which is 96 here;
    /// anything sized from this number has no room for a slot at or beyond it.
    /// </summary>
    public const int TotalComponents = 96;

    /// <summary>
    /// Each string spells the constant name exactly, at the same position, so a slot number can be
    /// turned into readable text. The strings are plain data, so renaming a constant leaves them
    /// unchanged.
    /// </summary>
    public static readonly string[] componentNames = {
        "AnyBonusCoinsListener",
        "AnyGoalsCompletedListener",
        "Color",
        "DisableAppearAnimation",
        "AnimationLink",
        "AnimationLocked",
        "ExplosiveWaveBlock",
        "BonusCoins",
        "CollectedCoins",
        "BombCombo",
        "DynamiteCombo",
        "LineCombo",
        "RainbowCombo",
        "Destroyed",
        "DestroyLocked",
        "ConveyorActive",
        "RadialHit",
        "LigtningBuild",
        "SelectTarget",
        "SelectTargetLocked",
        "Source",
        "Target",
        "GameplayPause",
        "StateProcessed",
        "Id",
        "AccumulateActivation",
        "Action",
        "AvailablePlayerAction",
        "Bonus",
        "ActiveBooster",
        "PassiveBoosterBombs",
        "PassiveBoosterMoves",
        "PassiveBoosterRainbow",
        "BuildElement",
        "BuildLocked",
        "Explode",
        "FieldStructureChanged",
        "ShowFieldLocked",
        "WaitShowFieldLock",
        "FinishGame",
        "FinishGameReason",
        "BonusActivationGameStateIntent",
        "BonusActivationGameStateLocked",
        "BoosterActivatingGameStateIntent",
        "BoosterActivatingGameStateLocked",
        "FailedGameStateIntent",
        "FailedGameStateLocked",
        "FieldIdleAffect",
        "FieldIdleIntent",
        "FinishedGameStateIntent",
        "FinishedGameStateLocked",
        "GameState",
        "GoalsCompletedGameStateIntent",
        "GoalsCompletedGameStateLocked",
        "LeaveGameStateIntent",
        "LeaveGameStateIntentLocked",
        "LevelGoalsWindowOpened",
        "OutOfMovesGameStateIntent",
        "OutOfMovesGameStateLocked",
        "PassiveBoostersGameStateIntent",
        "PassiveBoostersGameStateLocked",
        "PlayingGameStateIntent",
        "PlayingGameStateLocked",
        "ReadyGameStateIntent",
        "ReadyGameStateLocked",
        "FieldGenerationIntent",
        "Goals",
        "GoalsCompleted",
        "HintAnimationIntent",
        "HintDisplayLocked",
        "HitApplied",
        "HitIntent",
        "RadialExplosionWave",
        "IntentProcessed",
        "Level",
        "LightningFly",
        "AnimationFieldFallLock",
        "BonusActivationLocked",
        "ConveyorStartLocked",
        "FieldViewActiveLock",
        "UILevelCompletionLock",
        "AdditionalMoves",
        "AddMoves",
        "MovesState",
        "OutOfMoves",
        "OutOfMovesLocked",
        "PlayerActionFilter",
        "ColorProbability",
        "ElementReplaced",
        "ReplaceElement",
        "ReplaceElementLocked",
        "FindAvailablePlayerActionsIntent",
        "PositionChangesTemporary",
        "Shuffle",
        "Tutorial",
        "TutorialLock"
    };

    /// <summary>
    /// Types are fully qualified and in the same order as the names. A type put at the wrong
    /// position pairs that slot with the wrong class, even while componentNames still reads
    /// correctly.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AnyBonusCoinsListenerComponent),
        typeof(AnyGoalsCompletedListenerComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ColorComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation.DisableAppearAnimationComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Block.ExplosiveWaveBlockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.BonusCoinsComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.BombComboComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.DynamiteComboComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.LineComboComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.RainbowComboComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor.ConveyorActiveComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.RadialHitComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning.LigtningBuildComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SelectTargetLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.SourceComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.GameplayPauseComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State.StateProcessedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Accumulate.AccumulateActivationComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action.ActionComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.AvailablePlayerActionComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus.BonusComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.ActiveBoosterComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterBombsComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterMovesComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster.PassiveBoosterRainbowComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildElementComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build.BuildLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode.ExplodeComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.FieldStructureChangedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.ShowFieldLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field.WaitShowFieldLockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish.FinishGameComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.FinishGameReasonComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BonusActivationGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.BoosterActivatingGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FailedGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleAffectComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle.FieldIdleIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FinishedGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GameStateComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.GoalsCompletedGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LeaveGameStateIntentLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.LevelGoalsWindowOpenedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.OutOfMovesGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PassiveBoostersGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.PlayingGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.ReadyGameStateLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Generation.FieldGenerationIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals.GoalsComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.GoalsCompletedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintAnimationIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint.HintDisplayLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitAppliedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.HitIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit.RadialExplosionWaveComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.IntentProcessedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.LevelComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lightning.LightningFlyComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.AnimationFieldFallLockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.BonusActivationLocked),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.ConveyorStartLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.FieldViewActiveLockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock.UILevelCompletionLockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AdditionalMovesComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.AddMovesComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.MovesStateComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves.OutOfMovesLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction.PlayerActionFilterComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability.ColorProbabilityComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ElementReplacedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Replace.ReplaceElementLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.FindAvailablePlayerActionsIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.PositionChangesTemporaryComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle.ShuffleComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial.TutorialLockComponent)
    };
}
