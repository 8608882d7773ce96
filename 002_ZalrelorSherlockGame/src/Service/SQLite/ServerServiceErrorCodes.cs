namespace Zalrelor.Sherlock.Game.Service.SQLite
{
    /// <summary>
    /// Codes of the local game service for data and mission errors, with the same numbers as
    /// <see cref="SQLiteServiceErrorCode"/>.
    /// </summary>
    public static class ServerServiceErrorCodes
    {
        public const int loadDataError = 1;
        public const int saveError = 2;
        public const int activeMissionIsEmpty = 14;
        public const int currentMissionIsEmpty = 19;
        public const int actionWithIndexDoesNotMatchActiveDo = 20;
        public const int activeMissionTimerAlreadyStarted = 24;
        public const int notTimerStarted = 28;
    }
}
