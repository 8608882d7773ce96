namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    /// <summary>
    /// Clip names for the coin animations; they must match the clip ids on the animated objects.
    /// </summary>
    public class CoinsAnimationId
    {
        // Название анимации когда происходил полет монеты и ее возвращения в кошелек
        public const string FLY = "CoinFly";
        // Выход монет из деревяшки
        public const string START = "StartCoinsIn";
        // Отображение монет в кошельке
        public const string IN_PANEL = "CoinsInPanel";
    }
}
