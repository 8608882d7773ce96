namespace Zalrelor.Sherlock.Game.Model.AccumulativeBonus
{
    /// <summary>
    /// Тип накопительного бустера.
    /// </summary>
    public enum AccumulativeBonusType
    {
        /// <summary>
        /// None is the default value, meaning no bonus is set. It is also listed in BoosterType, so
        /// check that the two enums are not mixed up.
        /// </summary>
        None,
        /// <summary>
        /// Радуга.
        /// </summary>
        Rainbow,
        /// <summary>
        /// 5 ходов.
        /// </summary>
        Moves,
        /// <summary>
        /// Динамит.
        /// </summary>
        Dynamite
    }
}
