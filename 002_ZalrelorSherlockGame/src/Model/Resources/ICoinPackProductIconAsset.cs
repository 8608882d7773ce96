/*
 * Icon asset for a coin pack product, carrying a ushort pid.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface ICoinPackProductIconAsset : IAsset
    {
        ushort pid { get; }
    }
}
