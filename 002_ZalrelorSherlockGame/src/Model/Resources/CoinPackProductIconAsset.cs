/*
 * Names a coin pack icon "CoinPack_" plus the pid, so pid 7 gives "CoinPack_7.png".
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class CoinPackProductIconAsset : Asset, ICoinPackProductIconAsset
	{
		private readonly ushort _pid;

		public CoinPackProductIconAsset(ushort pid)
			: base(AssetType.CoinPackIcon, "CoinPack" + SEP + pid, AssetExtension.GetIconExtension())
		{
			_pid = pid;
		}

		public ushort pid
		{
			get { return _pid; }
		}
	}
}
