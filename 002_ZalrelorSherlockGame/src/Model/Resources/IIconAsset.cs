/*
 * Icon asset described by an icon type and an image size.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IIconAsset : IAsset
    {
        IconAssetType iconType { get; }
        ImageSize iconSize { get; }
    }
}
