namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    /// <summary>
    /// Идентификатор экрана.
    /// </summary>
    public enum Screen
    {
        /// <summary>
        /// None is the default value of the enum, so an uninitialised field reads as no screen.
        /// </summary>
        None,
        Location,
        Game
    }
}
