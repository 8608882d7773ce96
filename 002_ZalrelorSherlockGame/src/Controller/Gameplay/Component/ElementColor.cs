/*
 * Lists the element colors on the board, with None as the default value 0.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
	public enum ElementColor
	{
		None,
		Green,
		Red,
		Yellow,
		Violet,
		Blue,
		Azure
	}
}
