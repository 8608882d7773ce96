using Entitas;

/// <summary>
/// An entity of any context that holds DisableAppearAnimation; the accessors follow the Entitas component pattern.
/// </summary>
public interface IDisableAppearAnimationEntity : IEntity
{
    bool isDisableAppearAnimation { get; set; }
}
