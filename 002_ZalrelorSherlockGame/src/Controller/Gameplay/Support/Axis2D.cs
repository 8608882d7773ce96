namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// None means no axis; Both is the horizontal and the vertical axis together.
	/// </summary>
	public enum Axis2D
	{
		None,
		Horizontal,
		Vertical,
		Both
	}
}
