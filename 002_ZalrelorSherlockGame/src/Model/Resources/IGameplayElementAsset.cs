namespace Zalrelor.Sherlock.Game.Model.Resources
{
    /// <summary>
    /// Prefab of one gameplay element, a combo or an element of a given size.
    /// </summary>
    public interface IGameplayElementAsset : IAsset
    {
    }
}
