namespace Zalrelor.Sherlock.Game.Model.Booster
{
    /// <summary>
    /// Тип бустера.
    /// </summary>
    public enum BoosterType
    {
        /// <summary>
        /// None is the default value, meaning no booster.
        /// </summary>
        None,
        /// <summary>
        /// Радуга.
        /// </summary>
        Rainbow,
        /// <summary>
        /// +10 ходов.
        /// </summary>
        Moves,
        /// <summary>
        /// 4 бомбы.
        /// </summary>
        Bombs,
        /// <summary>
        /// Молоток.
        /// </summary>
        Hammer,
        /// <summary>
        /// 6 взрывающихся вилок.
        /// </summary>
        Explosive
    }
}
