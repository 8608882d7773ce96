/*
 * Models an extended moves kit offered for purchase: how many moves it grants, which boosters and
 * combo bonuses it grants, and its localized description, on top of a purchase item passed to the
 * base product. The constructor checks the purchase item, the description and the move count, and
 * stores the two type arrays as given, so either array may be null. The image resource and the
 * icon list are not set by the constructor and can only be assigned through their setters.
 * Disposal runs the base disposal and then clears this object's own values.
 */
using System;

using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Model.KitOfMovesExtended
{
	/// <summary>
	/// Данные усиленного набора ходов.
	/// </summary>
	public class KitOfMovesExtendedProduct: IconProduct, IKitOfMovesExtendedProduct
	{
		private int _numMoves;
		private BoosterType[] _listBoosterTypes;
		private ComboType[] _listBonusTypes;
		private string _localizedDesc;
		private IResource<ISprite> _imageRes;
		private IModelList<IResource<ISprite>> _icons;
		
		/// <inheritdoc />
		public KitOfMovesExtendedProduct(
			[NotNull] IPurchaseItem item,
			BoosterType[] listBoosterTypes,
			ComboType[] listBonusTypes,
			[NotNull, NotEmpty] string localizedDesc,
			int numMoves) : base(item)
		{
			// Rejects a null purchase item. The booster and bonus arrays get no such check.
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (string.IsNullOrEmpty(localizedDesc))
			{
				throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(localizedDesc), localizedDesc);
			}
			
			// At least one move is required: 0 or any negative count throws, and 1 passes.
			if (numMoves < 1)
			{
				throw new ArgumentOutOfRangeException("numMoves less than one", nameof(numMoves));
			}

			_numMoves = numMoves;
			// The arrays are kept by reference, so later changes the caller makes to them show
			// through listBoosterTypes and listBonusTypes.
			_listBoosterTypes = listBoosterTypes;
			_listBonusTypes = listBonusTypes;
			_localizedDesc = localizedDesc;
		}

		/// <inheritdoc />
		public int numMoves { get { return _numMoves; } }

		/// <inheritdoc />
		public BoosterType[] listBoosterTypes { get { return _listBoosterTypes; } }

		/// <inheritdoc />
		public ComboType[] listBonusTypes { get { return _listBonusTypes; } }

		/// <inheritdoc />
		public string localizedDesc { get { return _localizedDesc; } }

		/// <inheritdoc />
		public IResource<ISprite> imageRes
		{
			get { return _imageRes; }
			set { _imageRes = value;}
		}

		/// <inheritdoc />
		public IModelList<IResource<ISprite>> icons
		{
			get { return _icons; }
			set { _icons = value; }
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// Prints only the array lengths, or null, not the array contents. For example, three
			// boosters and no bonus array give listBoosterTypes={count=3}, listBonusTypes=null.
			return "KitOfMovesExtendedProduct{" + "purchaseItem=" + (purchaseItem?.ToString() ?? "null")
			+ ", numMoves=" + numMoves
				+ ", listBoosterTypes=" + (_listBoosterTypes != null ? "{count=" + listBoosterTypes.Length + "}" : "null")
				+ ", listBonusTypes=" + (_listBonusTypes != null ? "{count=" + _listBonusTypes.Length + "}" : "null")
				+ "}";
		}
		
		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// Base disposal runs first. Then the move count drops to 0 and the arrays, description
			// and image resource are no longer referenced.
			base.DoManagedDispose();

			_numMoves = 0;
			_listBoosterTypes = null;
			_listBonusTypes = null;
			_localizedDesc = null;
			_imageRes = null;
		}
	}
}
