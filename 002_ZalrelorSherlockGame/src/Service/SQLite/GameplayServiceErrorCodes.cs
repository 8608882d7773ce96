namespace Zalrelor.Sherlock.Game.Service.SQLite
{
    /// <summary>
    /// Codes of the local game service for a level that can't be started.
    /// </summary>
    public static class GameplayServiceErrorCodes
    {
        public const int tryToStartUnacessibleLevel = 11;
        public const int notEnoughLives = 12;
    }
}
