using System;
using Zalrelor.Sherlock.Game.Model.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Данные валюты.
	/// </summary>
	[Serializable]
	public class CurrencyData : IData
	{
		public override string ToString()
			=> "CurrencyData{uid=" + uid + ", code=" + code + ", type=" + type + "}";

		/// <summary>
		/// UID из соц. сети.
		/// </summary>
		public string uid;

		/// <summary>
		/// Код валюты (если присутствует).
		/// </summary>
		public string code;

		/// <summary>
		/// Тип валюты.
		/// </summary>
		public CurrencyType type;

		/// <summary>
		/// A shared instance for in-game coins with no uid or code. It is a static object, so
		/// changing its fields affects every currency built from it.
		/// </summary>
		public static readonly CurrencyData coins = new CurrencyData() { type = CurrencyType.Coins };

		/// <summary>
		/// A shared instance for real rubles. Its uid matches the "RUB" case in Price.Format.
		/// </summary>
		public static readonly CurrencyData rub = new CurrencyData() { type = CurrencyType.Real, code = "RUB", uid = "RUB" };
	}
}
