namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Параметры контента.
    /// </summary>
    public interface IContentOptions
    {
        /// <summary>
        /// Последний уровень в игре
        /// </summary>
        int maxLevel { get; }

        /// <summary>
        /// Number of seasons, with the last chapter number of each season.
        /// </summary>
        int seasonsCount { get; }
        int[] lastSeasonChapterNum { get; }
    }
}
