namespace Zalrelor.Sherlock.Game.Model.Resources
{
    /// <summary>
    /// Asset categories; the numeric values identify stored assets and must stay fixed.
    /// </summary>
    public enum AssetType : int
    {
        None = 0,
        Script = 1,
        LocalizationFile = 2,

        /// <summary>
        /// Values from Emotion onward are content assets; those before them are script and
        /// localization files.
        /// </summary>
        Emotion = 3,
        MissionIcon = 4,
        NextChapterMission = 5,
        ChapterCover = 6,
        CoinPackIcon = 7,
        GameBackground = 8,
        BoosterImage = 9,
        LevelData = 10,
        GoalIcon = 11,
        Icon = 12,
        PrizeIcon = 13,
        GameplayElement = 14,
        GameplayAnimation = 15,
        NewspaperLogo = 16,
        NewspaperArticleImage = 17,
        ComboIcon = 18,
        TimerWindowCharacterImage = 19,

        /// <summary>
        /// Страница игры до истории с комиксом.
        /// </summary>
        OriginComicsPageImage = 20,

        /// <summary>
        /// Данные игры до истории с комиксом.
        /// </summary>
        OriginComicsData = 21,

        /// <summary>
        /// Страница игры до истории с комиксом.
        /// </summary>
        KeyPointComicsPageImage = 22,

        /// <summary>
        /// Media, effects, timer markers and UI assets.
        /// </summary>
        AudioClip = 23,
        VideoClip = 24,
        GameplayElementAnimationEffect = 25,
        LocationTimerMarker = 26,
        UILocalizedImage = 27,
        UIPrefab = 28
    }
}
