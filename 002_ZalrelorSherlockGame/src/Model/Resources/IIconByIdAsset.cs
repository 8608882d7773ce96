/*
 * Icon asset that also carries a numeric icon id.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IIconByIdAsset : IIconAsset
    {
        int iconId { get; }
    }
}
