/*
 * Entity behaviour that follows a master element, whose game object can be read and replaced.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
	public interface IElementFollow : IEntityBehaviour, IStringRepresentable
	{
		IGameObject masterElement { get; set; }
	}
}
