/*
 * Lists the kinds of deferred state actions, with None as 0, the value of any unset field.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action
{
	public enum ActionType
	{
		None,
		Bonus,
		CasketCrystalGenerate,
		AccumulativeBonusActivate,
		ConveyorActivate,
		Explode,
		SuperComboRainbowReplace,
		EarlyUnlockAnimation,
		PassiveBoosterApply,
		BonusMovesActivation,
	}
}
