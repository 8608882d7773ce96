/*
 * Describes a prize icon by name, using the shared icon extension.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class PrizeIconAsset : Asset
  {
    public PrizeIconAsset(string name)
        : base(AssetType.PrizeIcon, name, AssetExtension.GetIconExtension())
    {
    }
  }
}
