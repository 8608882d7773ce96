using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Prize
{
	/// <summary>
	/// Приз игрока.
	/// </summary>
	public class Prize : Model, IPrize
	{
		/// <summary>
		/// Количество.
		/// </summary>
		uint _count;

		/// <summary>
		/// Иконка.
		/// </summary>
		private IResource<ISprite> _iconRes;

		/// <summary>
		/// Тип.
		/// </summary>
		private PrizeType _type;

		private int _itemId;
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="Prize" />.
		/// </summary>
		/// <param name="type">Тип приза.</param>
		/// <param name="count">Количество.</param>
		/// <param name="iconRes">Иконка.</param>
		/// <param name="itemId">Id конечного айтема.</param>
		public Prize(uint count, PrizeType type, int itemId = 0, IResource<ISprite> iconRes = null)
		{
			// None is rejected, because dispose uses None to mark a released prize.
			if (type == PrizeType.None)
			{
				throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(PrizeType));
			}

			_type = type;
			_count = count;
			_iconRes = iconRes;
			_itemId = itemId;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="Prize" />
		/// с помощью <see cref="PrizeData" />.
		/// </summary>
		/// <param name="prizeData">Данные приза.</param>
		public Prize([NotNull] PrizeData prizeData)
			: this((uint)prizeData.count, prizeData.type, prizeData.itemId)
		{
			// This check runs only after the chained constructor.
			if (prizeData == null)
			{
				throw new ArgumentNullException(nameof(prizeData));
			}
		}

		/// <summary>
		/// Возвращает количество приза.
		/// </summary>
		/// <returns>Количество приза.</returns>
		public uint count => _count;

		/// <summary>
		/// Возвращает тип приза.
		/// </summary>
		/// <returns>Тип приза.</returns>
		public PrizeType type => _type;

		/// <summary>
		/// Возвращает id конечного айтема
		/// </summary>
		public int itemId => _itemId;

		/// <summary>
		/// Ресурс иконки приза.
		/// </summary>
		public IResource<ISprite> iconRes
		{
			get { return _iconRes; }

			set { _iconRes = value; }
		}

		/// <summary>
		/// A missing icon is printed as "null".
		/// </summary>
		public override string ToString()
			=> $"Prize{{type={type}, count={count}, itemId={itemId}, iconRes={iconRes?.ToString() ?? "null"}}}";

		/// <summary>
		/// The icon resource is only dropped, not released.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_type = PrizeType.None;
			_iconRes = null;
			_count = 0;
			_itemId = 0;
		}
	}
}
