namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Тип покупки.
    /// </summary>
    public enum PurchaseItemType : int
    {
        /// <summary>
        /// None is the default for an unset purchase type.
        /// </summary>
        None = 0,        

        /// <summary>
        /// Наборы монет.
        /// </summary>
        CoinPack = 1,

        /// <summary>
        /// Безлимитные жизни.
        /// </summary>
        UnlimitedLives = 2,

        /// <summary>
        /// Востановление жизней.
        /// </summary>
        RestoreLives = 3,

        /// <summary>
        /// Бустеры.
        /// </summary>
        Booster = 4,
        
        /// <summary>
        /// Набор ходов.
        /// </summary>
        KitOfMovesExtended = 5,
        
        /// <summary>
        /// Speeding up a mission action timer.
        /// </summary>
        SpeedUpAction = 6
    }
}
