namespace Zalrelor.Sherlock.Game.Model.Resources
{
    /// <summary>
    /// The background image of the game screen.
    /// </summary>
    public interface IGameBackgroundAsset : IAsset
    {
    }
}
