/*
 * Exposes a single read-only property holding an IAsset.
 */
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Component.Prefab
{
	public interface IPrefabComponent
	{
		IAsset asset { get; }
	}
}
