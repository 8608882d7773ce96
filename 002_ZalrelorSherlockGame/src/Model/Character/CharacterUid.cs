namespace Zalrelor.Sherlock.Game.Model.Character
{
    /// <summary>
    /// UID персонажей.
    /// </summary>
    public static class CharacterUid
    {
        /// <summary>
        /// Шерлок.
        /// </summary>
        public const string SHERLOCK = "Sherlock";

        /// <summary>
        /// Свифти.
        /// </summary>
        public const string SWITFY = "Swifty";
    }
}
