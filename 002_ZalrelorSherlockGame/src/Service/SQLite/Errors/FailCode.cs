namespace Zalrelor.Sherlock.Game.Service.SQLite.Errors
{
    /// <summary>
    /// Codes of the table tasks, reported under the service error domain.
    /// </summary>
    public static class FailCode
    {
        /// <summary>
        /// An SQLite statement threw; it counts as a failed load, code 1.
        /// </summary>
        public const int Sqlite = (int) TaskStage.loadData;

        /// <summary>
        /// A load of a single entry found more than one row.
        /// </summary>
        public const int MultipleEntries = 8;
    }
}
