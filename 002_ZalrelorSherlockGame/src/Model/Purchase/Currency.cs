/*
 * Read-only wrapper over currency data that rejects a null record or the None type when built,
 * then reads uid, code and type straight from the record.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Валюта.
	/// </summary>
	public class Currency : ICurrency
	{
		#region Поля
		[NotNull]
		private readonly CurrencyData _data;
		#endregion

		public Currency([NotNull] CurrencyData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(nameof(data));
			}

			if (data.type == CurrencyType.None)
			{
				throw new ArgumentException("Invalid currency type", "type");
			}

			// The record is kept by reference, so later changes to its public fields show through
			// these properties.
			_data = data;
		}

		public string uid
		{
			get
			{
				return _data.uid;
			}
		}

		public string code
		{
			get
			{
				return _data.code;
			}
		}

		public CurrencyType type
		{
			get
			{
				return _data.type;
			}
		}
	}
}
