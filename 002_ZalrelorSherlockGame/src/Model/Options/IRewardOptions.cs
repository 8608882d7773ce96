namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Параметры вознаграждений.
    /// </summary>
    public interface IRewardOptions
    {
        /// <summary>
        /// Количество монет, получаемых за пройденный уровень.
        /// </summary>
        int coinsPerLevel { get; }

        /// <summary>
        /// Коэффициент количества монет, начиляемых за уровень,
        /// при прохождении уровня с соответствующей сложностью.
        /// </summary>
        int coinsLevelDifficultyMultiplier { get; }

        /// <summary>
        /// Коэффициент количества звезд, начиляемых за уровень,
        /// при прохождении уровня с соответствующей сложностью.
        /// </summary>
        int starsLevelDifficultyMultiplier { get; }

        /// <summary>
        /// Количество монет, которые дает бонус - взрыв 3х3.
        /// </summary>
        int bonusCoinsActivationBomb { get; }

        /// <summary>
        /// Количество монет, которые дает бонус - полоса.
        /// </summary>
        int bonusCoinsActivationLine { get; }

        /// <summary>
        /// Количество монет, которые дает бонус - радуга.
        /// </summary>
        int bonusCoinsActivationRainbow { get; }

        /// <summary>
        /// Количество монет, которые дает бонус - динамит.
        /// </summary>
        int bonusCoinsActivationDynamite { get; }
    }
}
