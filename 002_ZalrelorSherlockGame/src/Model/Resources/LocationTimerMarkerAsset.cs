/*
 * Describes the single location timer marker prefab, with a fixed name.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class LocationTimerMarkerAsset : Asset
    {
        public LocationTimerMarkerAsset()
            : base(AssetType.LocationTimerMarker, "LocationTimerMarker", "prefab")
        {
        }
    }
}
