namespace Zalrelor.Sherlock.Game.Model.Prize
{
    /// <summary>
    /// Тип приза.
    /// </summary>
    public enum PrizeType : byte
    {
        /// <summary>
        /// None is the default for an unset prize type.
        /// </summary>
        None = 0,

        /// <summary>
        /// Монеты.
        /// </summary>
        Coins = 1,

        /// <summary>
        /// Жизни.
        /// </summary>
        Lives = 2,

        /// <summary>
        /// Бустеры.
        /// </summary>
        Booster = 3,

        /// <summary>
        /// Звезды.
        /// </summary>
        Stars = 4
    }
}
