/*
 * Orders UI animation sorting, with values rising from None at 0 to BonusMoves at 5.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public enum UIAnimationSortingLayerOrder
	{
		None,
		AccumulativeBonusLightning,
		CollectedGoalElement,
		AccumulativeBonusCharge,
		AccumulativeBonusElement,
		BonusMoves
	}
}
