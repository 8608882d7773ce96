using Entitas;

/// <summary>
/// An entity of any context that holds ExplosiveWaveBlock; the accessors follow the Entitas component pattern.
/// </summary>
public interface IExplosiveWaveBlockEntity : IEntity
{
    bool isExplosiveWaveBlock { get; set; }
}
