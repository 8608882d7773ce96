using Entitas;

/// <summary>
/// An entity of any context that holds BombCombo; the accessors follow the Entitas component pattern.
/// </summary>
public interface IBombComboEntity : IEntity
{
    bool isBombCombo { get; set; }
}
