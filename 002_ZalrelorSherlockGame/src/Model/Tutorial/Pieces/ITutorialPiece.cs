namespace Zalrelor.Sherlock.Game.Model.Tutorial.Pieces {
    /// <summary>
    /// One part of what a tutorial step shows.
    /// </summary>
    public interface ITutorialPiece {
    }
}
