/*
 * Exposes a settable collider offset and the underlying Unity Collider2D.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Physics
{
	public interface ICollider2D
	{
		Vector2 colliderOffset { get; set; }
		Collider2D GetCollider();
	}
}
