/*
 * Level data asset for one layer of a given level number.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface ILevelDataAsset : IAsset
    {
        LevelDataLayer layer { get; }
        int level { get; }
    }
}
