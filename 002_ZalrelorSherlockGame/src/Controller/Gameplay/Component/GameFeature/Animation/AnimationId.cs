/*
 * Identifies each gameplay animation kind by an enum value, with None as 0 and as the value of any
 * unset field. Values are numbered in declaration order. If these values are ever stored or
 * compared as numbers, adding a member anywhere but at the end shifts every later value, so new
 * kinds belong after SuperComboEffect.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
	public enum AnimationId
	{
		None,
		RadialExplosion,
		RadialExplosionEffect,
		ComboDestroy,
		BonusMoveSpendDelay,
		BonusMoveActivation,
		PassiveBoosterElementReplace,
		AccumulativeBonusAccumulateLightning,
		AccumulativeBonusElementReplace,
		AccumulativeBonusMoves,
		BoosterHammerApply,
		BoosterExplosiveApply,
		BoosterExplosive,
		SwapElements,
		Swap,
		TurningBonus,
		FadeOut,
		BonusMoveActivationCounter,
		AddMoves,
		AddBonus,
		ChangePosition,
		CasketCrystalReplace,
		LoseHealth,
		Destroy,
		Idle,
		ExplosiveWave,
		WholeFieldExplosion,
		SuperComboRainbowReplace,
		Shuffle,
		LoseHealthEffect,
		LineComboAnimation,
		HintDelay,
		MoveHint,
		Appear,
		HammerApplyEffect,
		RainbowActivationCharge,
		AccumulativeBonus,
		LightningFlyToPanel,
		LightningFade,
		AccumulativeBonusLightning,
		SuperComboAppear,
		SuperComboAppearEffect,
		BombBomb,
		BombDynamite,
		DynamiteDynamite,
		MatchDestroyEffect,
		MatchDestroy,
		DestroyEffect,
		BoosterBombsApply,
		BoosterMovesApply,
		BoosterRainbowApply,
		ComboGrid,
		ShowField,
		CasketReplace,
		CasketReplaceEffect,
		WaitForGoalsWindowReady,
		Activate,
		SuperComboHint,
		SuperComboEffect
	}
}
