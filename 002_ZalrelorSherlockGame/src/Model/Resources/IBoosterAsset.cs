/*
 * Asset that is also keyed by the booster type it belongs to.
 */
using Zalrelor.Sherlock.Game.Model.Booster;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IBoosterAsset : IAsset
    {
        BoosterType boosterType { get; }
    }
}
