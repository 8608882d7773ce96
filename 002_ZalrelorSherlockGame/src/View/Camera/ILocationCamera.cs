/*
 * Declares the location camera contract. It extends display, iso movement and persistence
 * interfaces, and adds current and target zoom, a nullable target iso position, a visibility check
 * for views, and checks that keep a position and zoom inside the map borders. The ratio and zoom
 * arguments default to 0.
 */
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	public interface ILocationCamera : ICameraDisplay, IIsoMovable, IPersistentEntity
	{
		float zoom { get; set; }

		[CanBeNull]
		UnityEngine.Vector3? targetIsoPosition { get; set; }
		float targetZoom { get; set; }

		UnityEngine.Vector3 position { get; }

		bool IsViewInScreenRect(
				IIsoView view,
				float widthRatio = 0,
				float heightRatio = 0
		);

		bool CheckIntersectionWithMapBorders(
				UnityEngine.Vector3 toPosition,
				out UnityEngine.Vector3 insidePosition,
				float toZoom = 0
		);

		float ZoomInsideMapBordersByTarget(UnityEngine.Vector3 toPosition, float toZoom = 0);
	}
}
