/*
 * Names each pairing of two combos into a super combo, with None as 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo
{
	public enum SuperComboType
	{
		None,

		LineLine,
		LineBomb,
		LineDynamite,
		BombBomb,
		BombDynamite,
		DynamiteDynamite,
		RainbowRainbow,
		RainbowLine,
		RainbowBomb,
		RainbowDynamite
	}
}
