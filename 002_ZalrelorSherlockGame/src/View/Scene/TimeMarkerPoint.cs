namespace Zalrelor.Sherlock.Game.View.Scene
{
    /// <summary>
    /// Timer marker point: found on the location by its name, mission_action_{mission}_{action}.
    /// </summary>
    public class TimeMarkerPoint : IsoView, ITimeMarkerPoint
    {
        public override string ToString()
        {
            return "TimeMarkerPoint{" +
                   "name=" + name +
                   "}";
        }
    }
}
