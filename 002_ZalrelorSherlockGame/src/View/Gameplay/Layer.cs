namespace Zalrelor.Sherlock.Game.View.Gameplay
{
    /// <summary>
    /// Unity layers that views of the game screen are moved between.
    /// </summary>
    public enum Layer
    {
        /// <summary>
        /// The field, seen by the game camera (Unity's Default layer).
        /// </summary>
        Playworld = 0,

        /// <summary>
        /// Drawn by the ui camera above the ui (Unity's UI layer).
        /// </summary>
        ForegroundWhite = 5,
    }
}
