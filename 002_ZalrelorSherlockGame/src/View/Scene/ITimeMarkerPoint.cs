namespace Zalrelor.Sherlock.Game.View.Scene
{
	/// <summary>
	/// Point on a location where the timer marker of a mission action is placed.
	/// </summary>
	public interface ITimeMarkerPoint : IIsoView
	{
	}
}
