namespace Zalrelor.Sherlock.Game.Model.Chapter
{
    /// <summary>
    /// Номер сезона и цепочки
    /// </summary>
    public struct SeasonChapter
    {
        /// <summary>
        /// Версия цепочки локаций
        /// </summary>
        public readonly ushort season;

        /// <summary>
        /// Номер цепочки локаций
        /// </summary>
        public readonly ushort chapter;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="season"> Версия цепочки локаций</param>
        /// <param name="chapter"> Номер цепочки локаций</param>
        public SeasonChapter(ushort season, ushort chapter)
        {
            this.season = season;
            this.chapter = chapter;
        }

        /// <summary>
        /// Является ли глава прологом?
        /// </summary>
        public bool isPrologue => season == 1 && chapter == 0;

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // A boxed value of another type, or null, is never equal.
            if (obj == null)
            {
                return false;
            }
            
            return obj is SeasonChapter other && Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Multiplying by 397 keeps pairs such as (1,2) and (2,1) from hashing alike, and
            // unchecked lets the product wrap without throwing.
            unchecked
            {
                return (season.GetHashCode() * 397) ^ chapter.GetHashCode();
            }
        }
        
        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            return $"SeasonChapter{{season={season}, chapter={chapter}, }}";
        }
        
        private bool Equals(SeasonChapter other)
        {
            return season == other.season &&
                   chapter == other.chapter;
        }
    }
}
