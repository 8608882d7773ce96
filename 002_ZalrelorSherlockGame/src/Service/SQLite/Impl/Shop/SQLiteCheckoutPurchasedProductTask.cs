/*
 * Completes the local checkout of an already purchased product for a given transaction. Setup
 * stores the product and transaction ids. On execution the base class runs DoAddLoad, which queues
 * loading the product data and then the player. Once both loads succeed, DoExecuteMethod starts
 * the checkout child task with them. OnPurchase then answers with the stored product and
 * transaction ids, or, on a child error, completes the task from the child's result. Setup must be
 * called first, since execution fails unless setup was completed.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Shop
{
    public class SQLiteCheckoutPurchasedProductTask : SQLiteServiceMethodTask<CheckoutPurchasedProductResponseData>
    {
        /// <summary>UID продукта</summary>
        private string _productUid = null;

        /// <summary>UID транзакции</summary>
        private string _transactionUid = null;
        
        /// <summary>Данные игрока</summary>
        private LoadedData<PlayerData> _playerData = null;

        /// <summary>Данные о продукте</summary>
        private LoadedData<ProductData> _productData = null;
        
        /// <summary>Фабрика задач SQLite</summary>
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory = null;
        
        /// <param name="controller">Контроллер сервиса</param>
        /// <param name="tableTaskFactory">Фабрика задачь работы с таблицами</param>
        /// <param name="sqLiteCommonTaskFactory">Фабрика задач SQLite</param>
        public SQLiteCheckoutPurchasedProductTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory) : base(controller, tableTaskFactory) {
            if (sqLiteCommonTaskFactory == null) {
                throw new ArgumentNullException("sqLiteCommonTaskFactory");
            }

            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
        }
        
        /// <summary>Инициализация задачи</summary>
        /// <param name="productUid">UID продукта</param>
        public void Setup([NotNull] [NotEmpty] string productUid, [NotNull] [NotEmpty] string transactionUid) {
            // Both ids are required. A null or empty value throws ArgumentNullOrEmptyException
            // before SetupComplete, leaving the task not set up.
            if (string.IsNullOrEmpty(productUid)) {
                throw new ArgumentNullOrEmptyException("productUid", productUid);
            }

            if (string.IsNullOrEmpty(transactionUid))
            {
                throw new ArgumentNullOrEmptyException("transactionUid", transactionUid);
            }
            _productUid = productUid;
            _transactionUid = transactionUid;
            
            SetupComplete();
        }
        
        /// <summary>Код домена ошибок сервиса</summary>
        protected override string errorDomain { get { return ServiceErrorCode.domain; } }
        
        /// <summary>Вызывается для добаления задачи загрузки данных</summary>
        protected override void DoAddLoad() {
            // Both queries are added to the same load sequence in this order. The returned
            // wrappers stay empty until each query's completion callback stores its data.
            _productData = AddLoadDataTask(this._sqLiteCommonTaskFactory.CreateGetProductData(_productUid));
            _playerData = AddLoadDataTask(this._sqLiteCommonTaskFactory.CreateGetPlayer());
        }
        
        /// <summary>Вызывается для выполнения метода сервиса</summary>
        protected override void DoExecuteMethod() {
            // _playerData is passed as the wrapper and converts to its value through the implicit
            // operator of LoadedData, while _productData is unwrapped explicitly. Both are filled,
            // because this runs only after the load stage succeeded.
            ExecuteChildTask(_sqLiteCommonTaskFactory.CreateCheckoutPurchasedProduct(_playerData, _productData.value), OnPurchase);
        }
        
        /// <summary>Вызывается при прерывании задачи</summary>
        protected override void DoInterrupt() {
        }
        
        /// <summary>Вызывается для освобождения управляемых ресурсов</summary>
        protected override void DoManagedDispose() {
            _productUid = null;
            _sqLiteCommonTaskFactory = null;
            _productData = null;
        }

        /// <summary>Вызывается после завершения траты на сервере</summary>
        /// <param name="res">Результат</param>
        private void OnPurchase(ITaskResult<ITask<string>, string> res) {
            // A result that arrives after the task has left its working phase, for example after
            // an interrupt, is ignored.
            if (isWorkingPhase) {
                if (res.error == null) {
                    // The child's string result is not used; the response echoes the ids given to
                    // Setup.
                    var data = new CheckoutPurchasedProductResponseData()
                    {
                        productId = _productUid,
                        transactionUid = _transactionUid,
                    };

                    
                    Succeed(data);
                } else {
                    // Errors from the checkout are passed on through CompleteByChild rather than
                    // mapped to the load-data error that the base class uses.
                    CompleteByChild(res);
                }
            }
        }
    }
}
