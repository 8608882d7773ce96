/*
 * Marker component; RequireComponent makes Unity keep a SpriteRenderer on its GameObject.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class IsoSpriteComponent : MonoBehaviour
	{

	}
}
