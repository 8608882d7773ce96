namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// None means no axis.
	/// </summary>
	public enum Axis2D
	{
		None,
		Horizontal,
		Vertical
	}
}
