/*
 * Points at one fixed background, "0000_SherlockApartment.jpg".
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class GameBackgroundAsset : Asset, IGameBackgroundAsset
	{
		public GameBackgroundAsset() : base(AssetType.GameBackground, "0000_SherlockApartment", AssetExtension.JPG)
		{
		}
	}
}
