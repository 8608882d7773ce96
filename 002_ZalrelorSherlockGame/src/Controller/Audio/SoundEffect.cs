/*
 * Lists the identifiers for sound effects that the audio controller and the audio task factory
 * accept when playing an effect.
 */
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
	/// <summary>
	/// Идентификаторы звуковых эффектов.
	/// </summary>
	public enum SoundEffect
	{
		/// <summary>
		/// None is declared first, so it has the value 0 and is what an unset SoundEffect field
		/// holds.
		/// </summary>
		None,
		PurchaseByCoins,
		LiveRestored,
		ShowChapterTitle,
		ShowNewMissionHint,
		ShowInvestigationPrize,
        OutOfMoves,
        LevelFailed,
        LineComboApply,
        BombComboApply,
        DynamiteComboApply,
        RainbowComboApply,
        HammerBoosterApply,
        ButtonClick,
        CrateLoseHealth,
        CrateDestroy,
        ButtonDestroy,
        ChainLoseHealth,
        ChainDestroy,
        Swap,
        SwapBack,
        /// <summary>
        /// No member has an explicit value, so each one's number follows declaration order.
        /// Inserting a member in the middle shifts every later value, which matters wherever those
        /// numbers are stored.
        /// </summary>
        ElementFall1,
        ElementFall2,
        ElementFall3,
        UnavailableAction,
        BonusMoveActivationFly,
        BonusMoveActivationReplace,
        BoosterExplosiveApply,
        BoosterBombsApply,
        BoosterRainbowApply,
        SuperComboLineDynamiteApply,
        SuperComboDynamiteDynamiteApply,
        CrystalMatchDestroy,
        SuperComboRainbowPlusApply,
        SuperComboLineLineApply,
        SuperComboLineBombApply,
        BoosterMovesApply
    }
}
