using Entitas;

/// <summary>
/// An entity of any context that holds AnimationIntent; the accessors follow the Entitas component pattern.
/// </summary>
public interface IAnimationIntentEntity : IEntity
{
    Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationIntentComponent animationIntent { get; }
    bool hasAnimationIntent { get; }
    void AddAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId);
    void ReplaceAnimationIntent(Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId newAnimationId);
    void RemoveAnimationIntent();
}
