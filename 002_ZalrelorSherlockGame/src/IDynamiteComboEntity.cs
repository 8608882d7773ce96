using Entitas;

/// <summary>
/// An entity of any context that holds DynamiteCombo; the accessors follow the Entitas component pattern.
/// </summary>
public interface IDynamiteComboEntity : IEntity
{
    bool isDynamiteCombo { get; set; }
}
