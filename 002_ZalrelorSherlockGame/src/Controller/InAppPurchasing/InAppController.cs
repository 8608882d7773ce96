/*
 * Owns the IInAppApi created during Setup and passes it, with the coroutine runner, to the tasks
 * made by the task factory. CreateInAppInitialize stores the game's purchase callback and wires
 * this controller's own handlers in as the API's fallback handlers. That way, purchases reaching
 * the store without a purchase task still call the callback. Every Create method requires Setup
 * first, and the API is disposed together with the controller.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System;
	using Zalrelor.Sherlock.Game.Component;
	using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
	using Zalrelor.Sherlock.Game.Model.InAppProduct;
	using Zalrelor.UnityCoreLib.Core.Logger;
	using Zalrelor.UnityCoreLib.Task;

	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine.Purchasing;

	public class InAppController : Controller, IInAppController
	{
		private IInAppApi _inAppApi;
		private IInAppTaskFactory _taskFactory;
		private ICoroutineRunner _coroutineRunner;
		/// <summary>
		/// Null until CreateInAppInitialize runs; CreateInAppPurchase passes the current value to
		/// each purchase task.
		/// </summary>
		private Action<Product> _onInAppPurchased;

		/// <summary>
		/// False before Setup, when no API exists yet.
		/// </summary>
		public bool isInitialized { get { return _inAppApi?.isInitialized ?? false; } }

		protected override LogSection defaultLogSection { get { return LogSection.InApp; } }

		public  void Setup(ICoroutineRunner 	coroutineRunner,
			                                                    IInAppTaskFactory 	taskFactory,
			                                                    IInAppApiFactory	apiFactory)
		{
			if (coroutineRunner == null)
				throw new ArgumentNullException("coroutineRunner");
			if (taskFactory == null)
				throw new ArgumentNullException("taskFactory");
			if (apiFactory == null)
				throw new ArgumentNullException("apiFactory");

			_coroutineRunner = coroutineRunner;
			_taskFactory = taskFactory;
			_inAppApi = apiFactory.CreateInAppApi();

			SetupComplete();
		}
		
		/// <summary>
		/// Allowed only while the API reports itself uninitialized, so a call after successful
		/// initialization throws. The returned task does the actual work when it is executed.
		/// </summary>
		public ITask<IList<InAppProductData>> CreateInAppInitialize(ProductCatalog catalog, Action<Product> onInAppPurchased)
		{
			CheckIsSetupCompleted();

			if (isInitialized)
				throw new InvalidOperationException("Already initialized");

			if (onInAppPurchased == null)
				throw new ArgumentNullException("onInAppPurchased");

			_onInAppPurchased = onInAppPurchased;

			return _taskFactory.CreateInAppInitialize(
				_inAppApi,
				catalog, 
				new OnInAppProcessPurchaseHandler(OnProcessPurchase), 
				new OnInAppPurchaseFailedHandler(OnPurchaseFailed));
		}
		
		public ITask<object> CreateInAppPurchase(string productId)
		{
			CheckIsSetupCompleted();
			return _taskFactory.CreateInAppPurchase(_coroutineRunner, _inAppApi, productId, _onInAppPurchased);
		}
		
		public ITask<IList<InAppProductData>> CreateInAppFetchProducts(IList<InAppProductData> fetchList)
		{
			CheckIsSetupCompleted();
			return _taskFactory.CreateInAppFetchProducts(_inAppApi, fetchList);
		}

		public ITask<IList<InAppProductData>> CreateInAppGetProductDataList(IList<InAppProductData> productDataList)
		{
			CheckIsSetupCompleted();
			return _taskFactory.CreateInAppGetProductDataList(_inAppApi, productDataList);
		}

		public ITask<object> CreateConfirmPendingPurchase(string productId)
		{
			CheckIsSetupCompleted();
			return _taskFactory.CreateConfirmPendingPurchase(_inAppApi, productId);
		}

		protected override void DoManagedDispose()
		{
			_taskFactory = null;
			_coroutineRunner = null;
			_onInAppPurchased = null;
			if (_inAppApi != null)
			{
				_inAppApi.Dispose();
				_inAppApi = null;
			}
		}

		/// <summary>
		/// Fallback for purchases with no queued task handler: the store transaction stays Pending
		/// and the game callback runs from a coroutine. Confirming has to be done separately, for
		/// example through CreateConfirmPendingPurchase.
		/// </summary>
		private PurchaseProcessingResult OnProcessPurchase(PurchaseEventArgs e)
		{
			_coroutineRunner.InvokeCoroutine(WaitAndComplete(e.purchasedProduct));
			return PurchaseProcessingResult.Pending;
		}

		/// <summary>
		/// Only logs, since no task is waiting on these failures.
		/// </summary>
		private void OnPurchaseFailed(Product product, PurchaseFailureReason error, string description)
		{
			string productId = product.definition.storeSpecificId;
			ULog.Debug("Pending purchase failed for product with id: " + productId + " error description: " + description);
			ULog.Trace(product);
		}

		/// <summary>
		/// Yields once before calling back, so the callback runs after ProcessPurchase has returned
		/// its result to the store.
		/// </summary>
		private IEnumerator WaitAndComplete(Product product)
		{
			yield return null;
			
			_onInAppPurchased(product);
		}
	}
}
