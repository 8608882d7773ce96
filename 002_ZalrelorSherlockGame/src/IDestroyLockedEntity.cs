using Entitas;

/// <summary>
/// An entity of any context that holds DestroyLocked; the accessors follow the Entitas component pattern.
/// </summary>
public interface IDestroyLockedEntity : IEntity
{
    bool isDestroyLocked { get; set; }
}
