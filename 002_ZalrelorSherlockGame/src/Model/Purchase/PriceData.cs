using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Данные цены.
	/// </summary>
	[Serializable]
	public class PriceData : IData
	{
		/// <summary>
		/// A null currency is printed as "null". The price string is not included.
		/// </summary>
		public override string ToString()
			=> "PriceData{value=" + value + ", shiftStep=" + shiftStep + ", currency="
				+ (currency?.ToString() ?? "null") + "}";

		/// <summary>
		/// Значение цены.
		/// </summary>
		public uint value;

		/// <summary>
		/// Коэффициент округления смещения цены.
		/// </summary>
		/// Может быть равен нулю, в этом случае округление не будет производиться.
		/// Если равен "10", то округление будет производиться по шагу "10" монет.
		/// Если равен 1, то округление будет производиться по шагу "1" монет.
		public uint shiftStep;

		/// <summary>
		/// Данные валюты.
		/// </summary>
		public CurrencyData currency;

		/// <summary>
		/// Ready-made display text. Price.Format falls back to it for real currencies other than
		/// USD and RUB.
		/// </summary>
		public string priceString;
	}
}
