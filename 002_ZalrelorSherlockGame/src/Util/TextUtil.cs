using System;

namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// Estimates about texts shown to the player.
    /// </summary>
    public static class TextUtil
    {
        /// <summary>
        /// Reading speed of an average player.
        /// </summary>
        public const float WORDS_PER_SECOND = 3f;

        /// <summary>
        /// Seconds needed to read the text, by its word count: 6 words take 2 seconds. Throws on
        /// null.
        /// </summary>
        public static float EstimateReadTime(string text)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));

            var words = text.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries).Length;
            return words / WORDS_PER_SECOND;
        }
    }
}
