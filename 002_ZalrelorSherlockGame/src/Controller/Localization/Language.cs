namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    // Варианты языка игры
    public enum Language
    {
        /// <summary>
        /// None means no language is set.
        /// </summary>
        None,
        Ru,
        En
    }
}
