using Entitas;

/// <summary>
/// An entity of any context that holds RainbowCombo; the accessors follow the Entitas component pattern.
/// </summary>
public interface IRainbowComboEntity : IEntity
{
    bool isRainbowCombo { get; set; }
}
