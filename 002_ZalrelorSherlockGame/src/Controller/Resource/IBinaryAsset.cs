/*
 * Exposes an asset's contents as a raw byte array.
 */
namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public interface IBinaryAsset
    {
        byte[] bytes { get; }
    }
}
