/*
 * Exposes a settable destroyed flag for Entitas entities implementing this interface.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public interface IDestroyedEntity
{
	bool isDestroyed { get; set; }
}
