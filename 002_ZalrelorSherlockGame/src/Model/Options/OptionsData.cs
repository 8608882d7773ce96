using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Options as sent by the server; the initializers are defaults for fields the payload leaves
    /// out.
    /// </summary>
    public class OptionsData : IData
    {
        /// <summary>
        /// Maximum life count; PlayerLives also treats it as the ceiling for restoring.
        /// </summary>
        public int livesMax { get; set; } = 5;

        /// <summary>
        /// Время восстановления одной жизни в секунадх.
        /// </summary>
        public int lifeTimeRestoreSeconds { get; set; } = 300;

        public int startCash { get; set; }

        public int maxLevel { get; set; }
        
        /// <summary>
        /// ushort keeps this non-negative, with a maximum of 65535.
        /// </summary>
        public ushort nextChapterStars { get; set; } = 1;

        /// <inheritdoc />
        public int passiveBoosterMovesCount { get; set; } = 5;
        
        /// <inheritdoc />
        public int passiveBoosterBombsCount { get; set; } = 2;

        /// <inheritdoc />
        public int accumulativeBonusMovesCount { get; set; } = 3;
        
        /// <inheritdoc />
        public int hintDelayMilliseconds { get; set; } = 5000;

        /// <summary>
        /// Количество монет за уровень.
        /// </summary>
        public int coinsPerLevel { get; set; } = 50;

        /// <summary>
        /// Множитель сложности от монет уровня.
        /// </summary>
        public int coinsLevelDifficultyMultiplier { get; set; } = 2;
        
        /// <summary>
        /// Множитель сложности от звёзд уровня.
        /// </summary>
        public int starsLevelDifficultyMultiplier { get; set; } = 2;

        /// <summary>
        /// Количество монет за активацию бомбы.
        /// </summary>
        public int bonusCoinsActivationBomb { get; set; } = 2;

        /// <summary>
        /// Количество монет за активацию линии.
        /// </summary>
        public int bonusCoinsActivationLine { get; set; } = 1;

        /// <summary>
        /// Количество монет за активацию радуги.
        /// </summary>
        public int bonusCoinsActivationRainbow { get; set; } = 2;

        /// <summary>
        /// Количество монет за активацию динамита.
        /// </summary>
        public int bonusCoinsActivationDynamite { get; set; } = 3;

        /// <summary>
        /// Количество сезонов.
        /// </summary>
        public int seasonsCount { get; set; }

        /// <summary>
        /// Номера последних глав каждого сезона.
        /// </summary>
        public int[] lastSeasonChapterNum { get; set; }
        
        /// <summary>
        /// Url поддержки.
        /// </summary>
        public string supportUrl { get; set; }

        /// <summary>
        /// URL приложения для iOS.
        /// </summary>
        public string applicationIosUrl { get; set; }

        /// <summary>
        /// URL приложения для Android.
        /// </summary>
        public string applicationAndroidUrl { get; set; }

        /// <summary>
        /// Список сообществ, в которых можно сообщать результаты уровней.
        /// </summary>
        public CommunityData[] communities { get; set; }

        /// <summary>
        /// Базовый URL для получения ассетов, необходимых для работы игры с сервера.
        /// </summary>
        public string assetsBaseUrl { get; set; }

        /// <inheritdoc />
        public int delaySecondsForUpdateFirstReturningNotifies { get; set; } = 600;

        /// <inheritdoc />
        public int delaySecondsForUpdateCommonReturningNotifies { get; set; } = 3600;

        /// <inheritdoc />
        public int[] firstReturningNotifyTimeHours { get; set; } = new int[0];
        
        /// <inheritdoc />
        public int[] commonReturningNotifyTimeDays { get; set; } = new int[0];
    }
}
