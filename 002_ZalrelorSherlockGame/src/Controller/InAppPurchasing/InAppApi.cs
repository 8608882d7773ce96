/*
 * Wraps Unity IAP behind IInAppApi and also acts as the store listener that
 * UnityPurchasing.Initialize calls back. Initialize saves one-shot init handlers and two fallback
 * purchase handlers, then registers the catalog. OnInitialized stores the controller and extension
 * provider, and isInitialized checks for these two. Purchases are queued by store-specific product
 * id: each InitiatePurchase appends a handler pair, and only a request that finds the queue empty
 * starts a store purchase. ProcessPurchase and OnPurchaseFailed pop the head pair and call it, or
 * use the fallback handlers when the queue is empty. ConfirmPendingPurchase starts the next queued
 * purchase of that product.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine.Purchasing;
	using UnityEngine.Purchasing.Extension;
	using UnityCoreLib.Core;

	public class InAppApi : Disposable, IInAppApi, IStoreListener
	{
		/// <summary>
		/// Builds a catalog entry in code. A null or empty store id adds no store-specific id, so
		/// when both are omitted the entry has none and AddProducts registers it by its id alone.
		/// </summary>
		public static ProductCatalogItem CreateProductCatalogItem(string 		productId, 
			                                                      ProductType 	productType, 
			                                                      string 		appleAppStoreId = null, 
			                                                      string 		googlePlayId = null)
		{
			ProductCatalogItem productItem = new ProductCatalogItem();
			productItem.id = productId;
			productItem.type = productType;
			if (string.IsNullOrEmpty(appleAppStoreId) == false)
			{
				productItem.allStoreIDs.Add(new StoreID("AppleAppStore", appleAppStoreId));
			}
			if (string.IsNullOrEmpty(googlePlayId) == false)
			{
				productItem.allStoreIDs.Add(new StoreID("GooglePlay", googlePlayId));
			}
			return productItem;
		}

		/// <summary>
		/// Cap used by InitiatePurchase: a request is accepted while the product's queue holds at
		/// most this many entries.
		/// </summary>
		private const int MAX_SEQUENCE_COUNT = 3;
		private IStoreController 	_storeController;
		private IExtensionProvider 	_extensionProvider;
		private OnInAppInitializeCompleteHandler _onInitializeComplete;
		private OnInAppInitializeFailedHandler _onInitializeFailed;
		/// <summary>
		/// Handler pairs for purchases started through InitiatePurchase, keyed by store-specific id
		/// and kept oldest first. RemoveHandler drops an id once its list empties. The map is
		/// created in Initialize, so InitiatePurchase needs Initialize to have run first.
		/// </summary>
		private IDictionary<string, IList<PurchaseHandlers>> _purchaseHandlers;
		/// <summary>
		/// Fallback handlers from Initialize, used when a store callback arrives for a product with
		/// no queued handlers.
		/// </summary>
		private OnInAppProcessPurchaseHandler _onProcessPendingPurchase;
		private OnInAppPurchaseFailedHandler _onPendingPurchaseFailed;

		#region IInAppApi
		public bool isInitialized { get { return GetInitialized(); } }

		public IList<Product> products { get { return GetProducts(); } }

		/// <summary>
		/// Needs a completed initialization: before OnInitialized, _storeController is null and
		/// this line throws NullReferenceException.
		/// </summary>
		public Product GetProduct(string productId)
		{
			return _storeController.products.WithID(productId);
		}

		/// <summary>
		/// All five arguments are required. State from any earlier run is reset here. The result
		/// arrives later through OnInitialized or OnInitializeFailed, which UnityPurchasing calls
		/// on this object.
		/// </summary>
		public void Initialize(ProductCatalog catalog, OnInAppInitializeCompleteHandler onInitializeComplete, OnInAppInitializeFailedHandler onInitializeFailed, OnInAppProcessPurchaseHandler onProcessPurchase, OnInAppPurchaseFailedHandler onPurchaseFailed)
		{
			if (catalog == null)
            {
                throw new ArgumentNullException("catalog");
            }
            if (onInitializeComplete == null)
            {
                throw new ArgumentNullException("onInitializeComplete");
            }
            if (onInitializeFailed == null)
            {
                throw new ArgumentNullException("onInitializeFailed");
            }
            if (onProcessPurchase == null)
            {
                throw new ArgumentNullException("onProcessPurchase");
            }
            if (onPurchaseFailed == null)
            {
                throw new ArgumentNullException("onPurchaseFailed");
            }

            _onInitializeComplete = onInitializeComplete;
            _onInitializeFailed = onInitializeFailed;
            _onProcessPendingPurchase = onProcessPurchase;
            _onPendingPurchaseFailed = onPurchaseFailed;
            _purchaseHandlers = new Dictionary<string, IList<PurchaseHandlers>>();
            _storeController = null;
            _extensionProvider = null;

            ConfigurationBuilder builder = GetBuilder(catalog);
            UnityPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// Requires Initialize first, because the queue map is created there. A started store
		/// purchase also needs the controller that OnInitialized sets.
		/// </summary>
		public void InitiatePurchase(Product product, OnInAppProcessPurchaseHandler onProcessPurchase, OnInAppPurchaseFailedHandler onPurchaseFailed)
		{
			if (product == null)
            {
                throw new ArgumentNullException("product");
            }
            if (onProcessPurchase == null)
            {
                throw new ArgumentNullException("onProcessPurchase");
            }
            if (onPurchaseFailed == null)
            {
                throw new ArgumentNullException("onPurchaseFailed");
            }

            // Queues are keyed by the store-specific id, the same key the store callbacks read
            // from the product they report.
            string productId = product.definition.storeSpecificId;

            if (_purchaseHandlers.ContainsKey(productId) == false)
            {
            	_purchaseHandlers.Add(productId, new List<PurchaseHandlers>());
            }

            // Example: with an empty queue the length is 0, so the pair is stored and the store
            // purchase starts. At lengths 1 to 3 the pair is only appended, so up to four requests
            // can wait. At length 4 the caller's failure handler is called at once and nothing is
            // stored.
            int sequenceLength = GetPurchaseQueueLength(productId);
            if (sequenceLength <= MAX_SEQUENCE_COUNT)
            {
            	var purchaseHandlers = new PurchaseHandlers()
            	{
            		onProcessPurchase = onProcessPurchase,
            		onPurchaseFailed = onPurchaseFailed,
            	};
            	_purchaseHandlers[productId].Add(purchaseHandlers);

            	// Only the first request starts a store purchase; later ones wait until
            	// ConfirmPendingPurchase finds them still queued.
            	if (sequenceLength == 0)
            	{
            		_storeController.InitiatePurchase(product);
            	}
            }
            else 
			{
				onPurchaseFailed(product, PurchaseFailureReason.Unknown, "Purchase queue for product with id: " + productId + " reached its size limit of " + MAX_SEQUENCE_COUNT + " items. New initiated purchase can not be processed!");
			}
		}

		public void FetchProducts(HashSet<ProductDefinition> productsHashSet, Action onProductsFetchedCallback, Action<InitializationFailureReason> onInitializeFailedCallback)
		{
			_storeController.FetchAdditionalProducts(productsHashSet, onProductsFetchedCallback, onInitializeFailedCallback);
		}

		/// <summary>
		/// Completes the store transaction, then starts another purchase of the same product if
		/// requests are still queued. ProcessPurchase has already removed the handled entry, so a
		/// queue of two leaves one and triggers one more purchase.
		/// </summary>
		public void ConfirmPendingPurchase(Product product)
		{
			_storeController.ConfirmPendingPurchase(product);

			if (GetPurchaseQueueLength(product.definition.storeSpecificId) != 0)
			{
				_storeController.InitiatePurchase(product);
			}
		}

		#endregion

		#region IStoreListener

		/// <summary>
		/// Setting both fields here is what makes isInitialized true.
		/// </summary>
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			_storeController = controller;
			_extensionProvider = extensions;

			OnInAppInitializeCompleteHandler handler = _onInitializeComplete;
			// Cleared before the call, so a repeated OnInitialized cannot run the same handler
			// twice.
			_onInitializeComplete = null;

			if (handler != null)
			{
				handler(controller, extensions);
			}
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			OnInAppInitializeFailedHandler handler = _onInitializeFailed;
			// Cleared before the call, so the failure handler runs at most once per Initialize.
			_onInitializeFailed = null;

			if (handler != null)
			{
				handler(error);
			}
		}

	    /// <summary>
	    /// Uses the oldest queued handler for the product. It is removed before the call, so the
	    /// queue length ConfirmPendingPurchase sees no longer counts this request. With no handler
	    /// of either kind the purchase is left Pending.
	    /// </summary>
	    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	    {
	    	string productId = e.purchasedProduct.definition.storeSpecificId;
	    	OnInAppProcessPurchaseHandler onProcessPurchase = GetProcessPurchaseHandler(productId);
	    	if (onProcessPurchase != null)
	    	{
	    		RemoveHandler(productId);
			    return onProcessPurchase(e);
			}
			else if (_onProcessPendingPurchase != null)
			{
				//Invoke pending purchase handler if purchase was initiated from outside
				return _onProcessPendingPurchase(e);
			}
			return PurchaseProcessingResult.Pending;
	    }

	    /// <summary>
	    /// Mirrors ProcessPurchase for failures: the head handler is popped and called with a null
	    /// description, or else the fallback handler is used. The store's failure reason is passed
	    /// through unchanged.
	    /// </summary>
	    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	    {
	    	string productId = i.definition.storeSpecificId;
	    	OnInAppPurchaseFailedHandler onPurchaseFailed = GetPurchaseFailedHandler(productId);
	    	if (onPurchaseFailed != null)
	    	{
	    		RemoveHandler(productId);
	    		onPurchaseFailed(i, p, null);
	    	}
	    	else if (_onPendingPurchaseFailed != null)
	    	{
	    		//Invoke pending purchase handler if purchase was initiated from outside
	    		_onPendingPurchaseFailed(i, p, null);
	    	}
	    }
		#endregion

		/// <summary>
		/// Drops the store objects and all handlers; afterwards isInitialized reports false.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_storeController = null;
			_extensionProvider = null;
			_onInitializeComplete = null;
			_onInitializeFailed = null;
			_onProcessPendingPurchase = null;
			_onPendingPurchaseFailed = null;
			if (_purchaseHandlers != null)
			{
				foreach (var pair in _purchaseHandlers)
				{
					pair.Value.Clear();
				}
				_purchaseHandlers = null;
			}
		}

		private bool GetInitialized()
		{
			return _storeController != null && _extensionProvider != null;
		}

		/// <summary>
		/// Before initialization this returns a new empty list instead of touching the null
		/// controller.
		/// </summary>
		private IList<Product> GetProducts()
		{
			if (isInitialized)
			{
				return _storeController.products.all;
			}
			return new List<Product>();
		}

	    /// <summary>
	    /// Peeks at the head of the queue without removing it; returns null when the product has no
	    /// queued request.
	    /// </summary>
	    private OnInAppProcessPurchaseHandler GetProcessPurchaseHandler(string productId)
	    {
		    if (GetPurchaseQueueLength(productId) != 0)
		    	return _purchaseHandlers[productId][0].onProcessPurchase;
		    
		    return null;
		}

		private OnInAppPurchaseFailedHandler GetPurchaseFailedHandler(string productId)
	    {
		    if (GetPurchaseQueueLength(productId) != 0)
		    	return _purchaseHandlers[productId][0].onPurchaseFailed;
		    
		    return null;
		}

		/// <summary>
		/// A missing key counts as an empty queue, since ids are added on the first request and
		/// removed once emptied.
		/// </summary>
		private int GetPurchaseQueueLength(string productId)
		{
			if (_purchaseHandlers.ContainsKey(productId))
	    		return _purchaseHandlers[productId].Count;
	    	
	    	return 0;
		}

		/// <summary>
		/// Pops the oldest entry and deletes the key once its list is empty; an empty queue is left
		/// unchanged.
		/// </summary>
		private void RemoveHandler(string productId)
		{
			if (GetPurchaseQueueLength(productId) != 0)
			{
				_purchaseHandlers[productId].RemoveAt(0);
				if (_purchaseHandlers[productId].Count == 0)
					_purchaseHandlers.Remove(productId);
			}
		}

		private ConfigurationBuilder GetBuilder(ProductCatalog catalog)
		{
			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			AddProducts(builder, catalog);
			return builder;
		}

		/// <summary>
		/// Each product with store-specific ids gets an IDs map from each id to the single store it
		/// belongs to. A product without any is added by catalog id and type only.
		/// </summary>
		private void AddProducts(ConfigurationBuilder builder, ProductCatalog catalog)
		{
		    foreach (var product in catalog.allProducts)
		    {
		        if (product.allStoreIDs.Count > 0)
		        {
		            var ids = new IDs();
		            foreach (var storeID in product.allStoreIDs)
		                ids.Add(storeID.id, new string[] { storeID.store });

		            builder.AddProduct(product.id, product.type, ids);
		        }
		        else
		        {
		            builder.AddProduct(product.id, product.type);
		        }
		    }
		}

		/// <summary>
		/// The two callbacks of one purchase request, kept together so a single queue entry serves
		/// either outcome.
		/// </summary>
		private struct PurchaseHandlers
		{
			public OnInAppProcessPurchaseHandler onProcessPurchase;
			public OnInAppPurchaseFailedHandler onPurchaseFailed;
		}
	}
}
