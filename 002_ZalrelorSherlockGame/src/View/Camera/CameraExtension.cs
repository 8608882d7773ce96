/*
 * Computes the world-space rectangle a camera display covers by projecting the viewport corners
 * (0,0) and (1,1) into world space.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	public static class CameraExtension
	{
		public static Rect GetWorldBounds([NotNull] this ICameraDisplay camera)
		{
			if (camera == null)
				throw new ArgumentNullException(nameof(camera));

			var min = camera.ViewportToWorldPoint(Vector3.zero);
			var max = camera.ViewportToWorldPoint(Vector3.one);

			return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
		}
	}
}
