/*
 * Extends the 2D collider wrapper with a settable box size.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Physics
{
	public interface IBoxCollider2D : ICollider2D
	{
		Vector2 colliderSize { get; set; }
	}
}
