using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Цена.
	/// </summary>
	/// Содержит базовое значение цены, коэффициент и шаг округления смещения цены.
	/// Текущее значение цены <see cref="value"/> высчитывается из указанных данных.
	/// Изменение коэффициента или шага округления приводит к тому, что пересчитывается
	/// цена, а также уведомляется <see cref="INotifyPropertyChanged" />.
	/// Текущее значение рассчитывается по формуле:
	/// fixed = x - ((x - round(x * multiplier)) / shiftStep) * shiftStep (целочисленное деление),
	/// либо x, если multiplier = 0, либо shiftStep = 0.
	public class Price : Model, IPrice
	{
		/// <summary>
		/// Used for real currency: whole units, a comma, then two-digit minor units.
		/// </summary>
		const string COST_FORMAT_DECIMAL = "{0},{1:D2}";
		const string COST_FORMAT_INTEGER = "{0}";

		#region Поля
		private uint _initialValue;

		private ICurrency _currency;

		/// <summary>
		/// Множитель.
		/// </summary>
		private double _multiplier;

		/// <summary>
		/// Шаг округления смещения цены.
		/// </summary>
		private uint _shiftStep;

		/// <summary>
		/// Строка цены с учетом форматирования.
		/// </summary>
		private string _priceString;

		/// <summary>
		/// Рассчитанное значение.
		/// </summary>
		private uint _calculatedValue;
		#endregion

		/// <summary>
		/// Setting multiplier to 0 here already computes value as the initial value and raises
		/// change notifications. The shiftStep of 1 is used only from the first nonzero multiplier
		/// onward.
		/// </summary>
		public Price(uint value, [NotNull] ICurrency currency, string priceString = null, uint shiftStep = 1)
		{
			if (currency == null)
			{
				throw new ArgumentNullException(nameof(currency));
			}

			_initialValue = value;
			_currency = currency;
			multiplier = 0;
			_shiftStep = shiftStep;
			// Without a supplied string, the raw value in minor units is used as the fallback
			// text.
			_priceString = priceString ?? value.ToString();
		}

		/// <summary>
		/// Значение цены.
		/// </summary>
		public uint value
		{
			get
			{
				return _calculatedValue;
			}

			private set
			{
				// Notifies only on a real change, so equal recalculations raise no value event.
				if (_calculatedValue != value)
				{
					_calculatedValue = value;
					RaisePropertyChanged(nameof(value));
				}
			}
		}

		/// <summary>
		/// Валюта.
		/// </summary>
		public ICurrency currency => _currency;

		public double multiplier
		{
			get
			{
				return _multiplier;
			}

			// Recalculates value on every assignment. The multiplier event fires even when the
			// number has not changed.
			set
			{
				_multiplier = value;
				this.value = GetValue();
				RaisePropertyChanged(nameof(multiplier));
			}
		}

		/// <summary>
		/// Коэффициент округления смещения цены.
		/// </summary>
		/// Может быть равен нулю, в этом случае округление не будет производиться.
		/// Если равен "10", то округление будет производиться по шагу "10" монет.
		/// Если равен 1, то округление будет производиться по шагу "1" монет.
		public uint shiftStep
		{
			get
			{
				return _shiftStep;
			}

			// Like multiplier, it recalculates value and always raises its own event. A value of 0
			// disables the adjustment.
			set
			{
				_shiftStep = value;
				this.value = GetValue();
				RaisePropertyChanged(nameof(shiftStep));
			}
		}

		/// <summary>
		/// Real-currency values are in minor units. Example: 12345 gives "123,45" and 12300 gives
		/// "123". Uids other than USD and RUB return the stored price string instead.
		/// </summary>
		public string Format()
		{
			if (_currency.type == CurrencyType.Real)
			{
				var value2 = value % 100;
				string str = value2 == 0
					? string.Format(COST_FORMAT_INTEGER, (value / 100))
					: string.Format(COST_FORMAT_DECIMAL, (value / 100), value2);

				// The uid is compared without regard to case. A null uid falls to the default
				// branch.
				switch (currency.uid?.ToUpper())
				{
					case "USD":
						return Lang.currencyUsd.Format(str);
					case "RUB":
						return Lang.currencyRub.Format(str);
					default:
						return _priceString;
				}
			}

			// Coins and other non-real currencies are shown as a plain integer.
			return value.ToString();
		}

		public override string ToString()
			=> "Price{value=" + value + ", multiplier=" + multiplier + ", shiftStep=" + shiftStep + ", }";

		#region Методы Model
		/// <summary>
		/// Clears the references. The calculated value and multiplier are left as they were.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_currency = null;
			_priceString = null;
		}
		#endregion

		#region Вспомогательные методы
		/// <summary>
		/// Only whole multiples of shiftStep are taken off the initial value, and the remainder is
		/// kept. Example: 100 with multiplier 0.75 and step 10 gives target 75 and delta 25. That
		/// yields 2 steps, a shift of 20, and a result of 80.
		/// </summary>
		private uint GetValue()
		{
			var result = _initialValue;
			// A zero or negative multiplier, or a step of 0, leaves the initial value unchanged.
			if (shiftStep > 0 && multiplier > 0)
			{
				var targetValueShift = (int)Math.Round(_initialValue * multiplier);
				// Calculated in long, so a multiplier above 1 gives a negative delta. Example: 100
				// with multiplier 1.55 and step 10 gives delta -55. Long division truncates toward
				// zero to -5, so the result is 150.
				var shiftDelta = (long)(_initialValue - targetValueShift);
				var shiftStepCalculated = shiftDelta / shiftStep;
				var realShift = shiftStepCalculated * shiftStep;

				result = (uint)((long)_initialValue - realShift);
			}

			return result;
		}
		#endregion
	}
}
