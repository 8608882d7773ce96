/*
 * Registry that maps each purchase item type to one remotely loaded product list. Callers add a
 * list under a type and later fetch it back, typed by the item info they expect.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;

namespace Zalrelor.Sherlock.Game.Model.Product
{
	public class ProductStorage : Model, IProductStorage
	{
		private readonly IDictionary<PurchaseItemType, IRemoteModel> _products;

		public ProductStorage()
		{
			_products = new Dictionary<PurchaseItemType, IRemoteModel>();
		}

		public void AddProducts<TProductItemInfo>(PurchaseItemType type,
												  IRemoteModelList<TProductItemInfo> list)
																		where TProductItemInfo : class
		{
			if (list == null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			// Indexer assignment replaces a list already stored for the type instead of throwing
			// on a duplicate key.
			_products[type] = list;
		}

		public IRemoteModelList<TProductItemInfo> GetProducts<TProductItemInfo>(PurchaseItemType type)
																		where TProductItemInfo : class
		{
			// Returns null both when no list is registered and when the stored list has another
			// item type, because the cast uses as.
			return _products.ContainsKey(type) ? _products[type] as IRemoteModelList<TProductItemInfo> : null;
		}

		public override string ToString()
			=> $"ProductStorage{{}}";

		protected override void DoManagedDispose()
		{
			_products.Clear();
		}
	}
}
