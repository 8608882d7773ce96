namespace Zalrelor.Sherlock.Game.View.Scene
{
	/// <summary>
	/// Scene point for a timer marker; its iso position is where the marker goes.
	/// </summary>
	public class TimeMarkerPoint : IsoView, ITimeMarkerPoint
	{
		public override string ToString()
		{
			return $"TimeMarkerPoint{{name={name}}}";
		}
	}
}
