/*
 * Identifies the gameplay prefabs by enum value, with None as 0. Several names match members of
 * AnimationId, but each enum has its own numbering, so matching names do not mean matching values.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
	public enum GameplayPrefabId
	{
		None,
		LineComboAnimation,
		SuperComboApply,
		SuperComboExplosion,
		Crystal,
		ComboGrid,
		CasketReplace,
		Swap,
		MoveHint,
		TurningBonus,
		RadialExplosion,
		BonusMoveActivation,
		RadialExplosionEffect,
		SuperComboAppearEffect,
		BoosterBombsApply,
		BoosterMovesApply,
		BoosterHammerApply,
		HammerApplyEffect,
		BoosterExplosiveApply,
		AccumulativeBonusMoves,
		AccumulativeBonus,
		AccumulativeBonusLightning,
		RainbowActivationCharge,
	}
}
