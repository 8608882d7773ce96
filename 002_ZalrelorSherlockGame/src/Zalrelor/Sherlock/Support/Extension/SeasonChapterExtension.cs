/*
 * Validates a season and chapter pair. The season must be positive, and a chapter of zero or less
 * throws unless the season is 1, so 1/0 passes but 2/0 throws.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Chapter;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class SeasonChapterExtension
    {
        public static void CheckValid(this SeasonChapter seasonChapter)
        {
            var season = seasonChapter.season;
            var chapter = seasonChapter.chapter;
            
            if (season <= 0)
                throw new ArgumentOutOfRangeException(nameof(season), season, "Season value should be positive.");
            if (chapter <= 0 && season > 1)
                throw new ArgumentOutOfRangeException(nameof(chapter), chapter,
                    "Chapter can be 0 only in 1st season.");
        }
    }
}
