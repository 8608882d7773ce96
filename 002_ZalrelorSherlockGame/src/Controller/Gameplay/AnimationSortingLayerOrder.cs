/*
 * Gives gameplay animations their sorting orders, from None at 0 to HammerApply at 15. Every
 * member has an explicit value, so reordering the members does not change the numbers.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Типы слоев.
    /// BG + 0..14
    /// </summary>
    public enum AnimationSortingLayerOrder
    {
        /// <summary>
        /// None is zero, the default value of the enum.
        /// </summary>
        None = 0,

        Destroy = 1,

        SwapFollowing = 2,

        SwapLeading = 3,

        SwapEffect = 4,

        ComboMatchCollectMainElement = 5,

        ComboMatchCollectEffect = 6,

        LineSuperCombo = 7,

        AccumulativeBonusCharge = 8,

        AccumulativeBonusElement = 9,

        ExplosionWave = 10,

        ExplosionWaveEffect = 11,

        ExplosionWaveBlock = 12,

        RainbowActivationChargeExplosion = 13,
        
        HammerApplyEffect = 14,

        HammerApply = 15
    }
}
