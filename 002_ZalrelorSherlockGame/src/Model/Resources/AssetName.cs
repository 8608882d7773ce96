/*
 * Name suffixes for image and icon assets, kept as shared constants.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public static class AssetName
    {
        public const string SUFFIX_IMG = "Img";
        public const string SUFFIX_ICON = "Icon";
    }
}
