using Entitas;

/// <summary>
/// An entity of any context that holds Target; the accessors follow the Entitas component pattern.
/// </summary>
public interface ITargetEntity : IEntity
{
    Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace.TargetComponent target { get; }
    bool hasTarget { get; }
    void AddTarget(int newEntityId);
    void ReplaceTarget(int newEntityId);
    void RemoveTarget();
}
