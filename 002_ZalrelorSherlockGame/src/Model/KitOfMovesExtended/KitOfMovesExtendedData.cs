using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.KitOfMovesExtended
{
	/// <summary>
	/// Модель данных усиленного набора ходов.
	/// </summary>
	public class KitOfMovesExtendedData : IData
	{
		/// <summary>
		/// Список выдаваемых бустеров.
		/// </summary>
		public BoosterType[] listBoosterTypes { get; set; }

		/// <summary>
		/// Список выдаваемых комбо-бонусов.
		/// </summary>
		public ComboType[] listBonusTypes { get; set; }

		/// <summary>
		/// Локализованное описание предложения.
		/// </summary>
		public string localizedDesc { get; set; }
	}
}
