/*
 * Validates shop requests, builds a task for each one through the injected shop task factory, and
 * passes the task and its callback to the base service's EnqueueRequest. The constructor hands the
 * common task factory to the base class and keeps the shop factory until disposal releases it.
 * Both public methods throw on bad arguments before any task is created, so nothing is queued for
 * invalid input.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Shop
{
    public class ShopService : Core.Service, IShopService
	{
		/// <summary>
		/// DoManagedDispose disposes and clears this factory, so the request methods would
		/// dereference a null field if called after disposal.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private IShopServiceTaskFactory _taskFactory;

		public ShopService(
			[NotNull] Controller.Application.ICommonTaskFactory commonTaskFactory,
			[NotNull] IShopServiceTaskFactory taskFactory)
			: base(commonTaskFactory)
		{
			if (commonTaskFactory == null) throw new System.ArgumentNullException("commonTaskFactory");
			_taskFactory = taskFactory;
		}
		
		public void PurchaseProduct(
			string productUid,
			DidComplete<PurchaseProductResponseData> onComplete)
		{
			// An empty product id is rejected the same way as null, and the library exception
			// carries the bad value.
			if (string.IsNullOrEmpty(productUid)) throw new ArgumentNullOrEmptyException("productUid", productUid);
			if (onComplete == null) throw new System.ArgumentNullException("onComplete");

			ITask<PurchaseProductResponseData> task = _taskFactory.CreatePurchaseProductTask(productUid);

			// The caller gets the outcome through onComplete, which the base class receives,
			// rather than from a return value.
			EnqueueRequest(task, onComplete);
		}

		public void CheckoutPurchasedProduct(
			string productUid,
			string transactionUid,
			DidComplete<CheckoutPurchasedProductResponseData> onComplete)
		{
			if (string.IsNullOrEmpty(productUid)) throw new ArgumentNullOrEmptyException("productUid", productUid);
			// Both ids are required, and each one is checked separately so the exception names the
			// one that is missing.
			if (string.IsNullOrEmpty(transactionUid)) throw new ArgumentNullOrEmptyException("transactionUid", transactionUid);
			if (onComplete == null) throw new System.ArgumentNullException("onComplete");

			ITask<CheckoutPurchasedProductResponseData> task = _taskFactory.CreateCheckoutPurchasedProduct(productUid, transactionUid);

			EnqueueRequest(task, onComplete);
		}

		protected override void DoManagedDispose()
		{
			// The null-conditional call lets a second dispose pass without throwing, because the
			// field is cleared on the next line.
			_taskFactory?.Dispose();
			_taskFactory = null;
		}
	}

	/// <summary>Ошибка магазина.</summary>
	[System.Obsolete("Попробуем обойтись одним ServiceErrorCode")]
    public class ShopServiceError
	{
		/// <summary>Название класса для ошибки.</summary>
		public static readonly string domain = "Zalrelor.Sherlock.Service.Shop";

		/// <summary>Неопределенная ошибка.</summary>
		public const int UNKNOWN = 0;

		/// <summary>Ошибка выполнения запроса.</summary>
		public const int INTERRUPTED = 1;
	}
}
