namespace Zalrelor.Sherlock.Game.Service.SQLite
{
    /// <summary>
    /// Codes of the local game service, reported under the service error domain with the same
    /// numbers as <see cref="ServiceErrorCode"/>.
    /// </summary>
    public static class SQLiteServiceErrorCode
    {
        public const int SaveDataFailed = 2;
        public const int ActiveMissionIsEmpty = 14;
        public const int NotEnoughStars = 18;
        public const int CurrentMissionIsEmpty = 19;
        public const int ActionDoesNotMatch = 20;
        public const int PlayerGameNotFound = 22;
        public const int AlreadyFinished = 23;
        public const int FinishGameTaskFailed = 25;
        public const int TaskFailed = 27;
    }
}
