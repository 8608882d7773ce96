/*
 * Declares the View context marker attribute and the slot table for that context's 24 components.
 * The table is built the same way as the state table: constants, componentNames and componentTypes
 * stay parallel, and TotalComponents is one past the last slot.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Entitas treats attributes derived from ContextAttribute as context markers, so putting [View] on
/// a component type assigns it to the context named by the string passed to the base constructor.
/// </summary>
public sealed class ViewAttribute : ContextAttribute {

    public ViewAttribute()
        : base("View") {
    }
}

/// <summary>
/// Slot numbers here are independent of StateComponentsLookup. AnimationLocked, Destroyed and Id
/// use the same component types as there, but sit at 1, 2 and 5 instead of 5, 13 and 24.
/// </summary>
public static class ViewComponentsLookup {

    /// <summary>
    /// AnimationIntent is slot 0 because the GameFeature.Animation namespace sorts first; this
    /// context has no global-namespace type.
    /// </summary>
    public const int AnimationIntent = 0;
    public const int AnimationLocked = 1;
    public const int Destroyed = 2;
    public const int Follower = 3;
    public const int RemoveViewLocked = 4;
    public const int Id = 5;
    /// <summary>
    /// ViewComponent follows IdComponent from the same namespace, but ViewSortingGroupComponent,
    /// also in that namespace, lands last at 23 because its full name sorts after every ViewFeature
    /// entry.
    /// </summary>
    public const int View = 6;
    public const int AnimatedView = 7;
    public const int HideFieldView = 8;
    public const int LevelCompleteView = 9;
    public const int GameElement = 10;
    public const int ComboElementCollectAnimationLock = 11;
    public const int GameElementView = 12;
    public const int GameElementViewCreationLocked = 13;
    public const int GameElementViewState = 14;
    public const int GameElementViewStateGenerateIntent = 15;
    public const int UpdateGameElementViewStateIntent = 16;
    public const int FieldViewActive = 17;
    public const int ViewOffset = 18;
    public const int ViewPosition = 19;
    public const int ViewRotation = 20;
    public const int GameplaySoundEffect = 21;
    public const int PlaySoundEffect = 22;
    public const int ViewSortingGroup = 23;

    /// <summary>
    /// 24 is the highest slot, 23, plus one, and it must match the length of both arrays.
    /// </summary>
    public const int TotalComponents = 24;

    public static readonly string[] componentNames = {
        "AnimationIntent",
        "AnimationLocked",
        "Destroyed",
        "Follower",
        "RemoveViewLocked",
        "Id",
        "View",
        "AnimatedView",
        "HideFieldView",
        "LevelCompleteView",
        "GameElement",
        "ComboElementCollectAnimationLock",
        "GameElementView",
        "GameElementViewCreationLocked",
        "GameElementViewState",
        "GameElementViewStateGenerateIntent",
        "UpdateGameElementViewStateIntent",
        "FieldViewActive",
        "ViewOffset",
        "ViewPosition",
        "ViewRotation",
        "GameplaySoundEffect",
        "PlaySoundEffect",
        "ViewSortingGroup"
    };

    /// <summary>
    /// Position N holds the type for slot N; for example, FollowerComponent is at 3, matching
    /// Follower.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy.DestroyedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow.FollowerComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View.RemoveViewLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation.AnimatedViewComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Field.HideFieldViewComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish.LevelCompleteViewComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement.GameElementComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.ComboElementCollectAnimationLockComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewCreationLockedComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.GameElementViewStateGenerateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView.UpdateGameElementViewStateIntentComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Idle.FieldViewActiveComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewOffsetComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewPositionComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position.ViewRotationComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.GameplaySoundEffectComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Sound.PlaySoundEffectComponent),
        typeof(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewSortingGroupComponent)
    };
}
