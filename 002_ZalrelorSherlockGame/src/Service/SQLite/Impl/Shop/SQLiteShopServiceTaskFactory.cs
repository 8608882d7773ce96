/*
 * Creates the SQLite shop tasks for purchasing a product and for checking out a purchased product.
 * Each method resolves the task through the dependency injection base and calls its Setup before
 * returning it. Invalid ids therefore throw to the caller when the task is created rather than
 * during execution.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Shop
{
    public class SQLiteShopServiceTaskFactory : SQLiteServiceTaskFactory, IShopServiceTaskFactory
    {
        /// <param name="dependencyInjection">Стороннний DI библиотека</param>
        public SQLiteShopServiceTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection) {}

        /// <summary>Создает задачу покупки продукта</summary>
        /// <param name="productUid">UID продукта</param>
        public ITask<PurchaseProductResponseData> CreatePurchaseProductTask(string productUid) {
            var task = Resolve<SQLitePurchaseProductTask>();
            // Setup throws for a null or empty uid, so the caller gets that exception here.
            task.Setup(productUid);
            
            return task;
        }
        public ITask<CheckoutPurchasedProductResponseData> CreateCheckoutPurchasedProduct(string productUid, string transactionUid)
        {
            // A null or empty product id is rejected here before any task is resolved. The
            // transaction id is checked by the task's Setup.
            if (string.IsNullOrEmpty(productUid))
            {
                throw new ArgumentNullOrEmptyException("productUid", productUid);
            }
            var task = Resolve<SQLiteCheckoutPurchasedProductTask>();
            task.Setup(productUid, transactionUid);

            return task;
        }
        

        /// <summary>Вызывается для освобождения управляемых ресурсов</summary>
        protected override void DoManagedDispose() {}
    }
}
