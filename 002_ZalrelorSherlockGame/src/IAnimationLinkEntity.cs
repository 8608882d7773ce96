using Entitas;

/// <summary>
/// An entity of any context that holds AnimationLink; the accessors follow the Entitas component pattern.
/// </summary>
public interface IAnimationLinkEntity : IEntity
{
    Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationLinkComponent animationLink { get; }
    bool hasAnimationLink { get; }
    void AddAnimationLink(int newAnimationEntityId);
    void ReplaceAnimationLink(int newAnimationEntityId);
    void RemoveAnimationLink();
}
