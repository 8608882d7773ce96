/*
 * Iso point with a destination rotation and an array of points.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Scene
{
	public interface IMovePoint : IIsoView, IIsoMovable
	{

		Quaternion destRotation { get; set; }
		IMovePoint[] path { get; }
	}
}
