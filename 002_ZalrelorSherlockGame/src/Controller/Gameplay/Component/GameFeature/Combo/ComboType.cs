/*
 * Lists the combo kinds, with None as 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
	public enum ComboType
	{
		None,

		Line,
		Bomb,
		Rainbow,
		Dynamite
	}
}
