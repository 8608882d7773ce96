/*
 * Buys a product for the player against the local SQLite data and reports how much cash it cost.
 * When the task runs, the base class calls DoAddLoad to queue loading the product and the player.
 * After both loads succeed, DoExecuteMethod records the player's cash and starts the purchase
 * child task. OnPurchase then compares the cash on that same PlayerData object with the recorded
 * amount. It returns the difference together with a freshly generated transaction id.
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
    public class SQLitePurchaseProductTask : SQLiteServiceMethodTask<PurchaseProductResponseData>
    {
        /// <summary>UID продукта</summary>
        private string _productUid = null;

        /// <summary>Данные игрока</summary>
        private LoadedData<PlayerData> _playerData = null;

        /// <summary>Данные о продукте</summary>
        private LoadedData<ProductData> _productData = null;
        
        /// <summary>Фабрика задач SQLite</summary>
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory = null;

        /// <summary>Количество денег до покупки</summary>
        private int _cashBefore = 0;
        
        /// <param name="controller">Контроллер сервиса</param>
        /// <param name="tableTaskFactory">Фабрика задачь работы с таблицами</param>
        /// <param name="sqLiteCommonTaskFactory">Фабрика задач SQLite</param>
        public SQLitePurchaseProductTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory) : base(controller, tableTaskFactory) {
            if (sqLiteCommonTaskFactory == null) {
                throw new ArgumentNullException("sqLiteCommonTaskFactory");
            }

            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
        }
        
        /// <summary>Инициализация задачи</summary>
        /// <param name="productUid">UID продукта</param>
        public void Setup([NotNull] [NotEmpty] string productUid) {
            // A null or empty uid throws before SetupComplete, so the task stays unconfigured and
            // fails if executed.
            if (string.IsNullOrEmpty(productUid)) {
                throw new ArgumentNullOrEmptyException("productUid", productUid);
            }
            
            _productUid = productUid;
            
            SetupComplete();
        }
        
        /// <summary>Код домена ошибок сервиса</summary>
        protected override string errorDomain { get { return ServiceErrorCode.domain; } }
        
        /// <summary>Вызывается для добаления задачи загрузки данных</summary>
        protected override void DoAddLoad() {
            _productData = AddLoadDataTask(this._sqLiteCommonTaskFactory.CreateGetProductData(_productUid));
            _playerData = AddLoadDataTask(this._sqLiteCommonTaskFactory.CreateGetPlayer());
        }
        
        /// <summary>Вызывается для выполнения метода сервиса</summary>
        protected override void DoExecuteMethod() {
            // The snapshot must be taken before the purchase task starts, because the withdrawal
            // is computed against the cash value seen after that task completes.
            _cashBefore = _playerData.value.cash;
            
            // The player wrapper converts to its value through the implicit operator of
            // LoadedData. The purchase therefore receives the same PlayerData reference that
            // OnPurchase reads later.
            ExecuteChildTask(_sqLiteCommonTaskFactory.CreatePurchase(_playerData, _productData.value), OnPurchase);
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
        private void OnPurchase(ITaskResult<ITask<object>, object> res) {
            if (isWorkingPhase) {
                if (res.error == null) {
                    // withdraw is _cashBefore minus the cash now on _playerData.value. For
                    // example, 500 before and 380 after gives 120, and it is 0 if the cash did not
                    // change.
                    var data = new PurchaseProductResponseData()
                    {
                        withdraw = _cashBefore - _playerData.value.cash,
                        transactionUid = Guid.NewGuid().ToString(),
                    };

                    
                    Succeed(data);
                } else {
                    // A failed purchase completes the task with the child's result instead of
                    // building a response.
                    CompleteByChild(res);
                }
            }
        }
    }
}
