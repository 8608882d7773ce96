using Entitas;

/// <summary>
/// An entity of any context that holds AnimationLocked; the accessors follow the Entitas component pattern.
/// </summary>
public interface IAnimationLockedEntity : IEntity
{
    bool isAnimationLocked { get; set; }
}
