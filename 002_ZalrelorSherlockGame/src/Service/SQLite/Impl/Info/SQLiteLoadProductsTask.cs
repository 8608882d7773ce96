/*
 * Loads the list of products of one purchase type from SQLite and returns it as a list response.
 * Setup stores the type and marks setup complete. When the task runs, the base class calls
 * DoAddLoad to queue a product-list query from the common task factory, then runs the load
 * sequence. Only after that sequence finishes without error does it call DoExecuteMethod, which
 * wraps the loaded list. If the query fails, the base class fails the task with its load-data
 * error instead of calling DoExecuteMethod.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Info
{
    public class SQLiteLoadProductsTask : SQLiteServiceMethodTask<ListResponseData<ProductData>>
    {
        /// <summary>Фабрика задач SQLite</summary>
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory = null;
        
        /// <summary>Тип продуктов</summary>
        private PurchaseItemType _type = PurchaseItemType.None;
        
        /// <summary>Данные продуктов</summary>
        private LoadedData<IList<ProductData>> _productsData = null;
        
        /// <param name="controller">Контроллер сервиса</param>
        /// <param name="tableTaskFactory">Фабрика задачь работы с таблицами</param>
        /// <param name="sqLiteCommonTaskFactory">Фабрика задач SQLite</param>
        public SQLiteLoadProductsTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory) : base(controller, tableTaskFactory) {
            if (sqLiteCommonTaskFactory == null) {
                throw new ArgumentNullException("sqLiteCommonTaskFactory");
            }

            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
        }
        
        /// <summary>Инициализация задачи</summary>
        /// <param name="type">Тип продуктов</param>
        public void Setup(PurchaseItemType type) {
            // Rejects any value that is not a declared member of the enum, such as an integer cast
            // to PurchaseItemType that matches no member. SetupComplete is then never reached, so
            // executing the task fails.
            if (!Enum.IsDefined(typeof(PurchaseItemType), type)) {
                throw new InvalidEnumArgumentException("type", (int) type, typeof(PurchaseItemType));
            }
            
            _type = type;
            
            SetupComplete();
        }
        
        /// <summary>Код домена ошибок сервиса</summary>
        protected override string errorDomain { get { return ServiceErrorCode.domain; } }
        
        /// <summary>Вызывается для добаления задачи загрузки данных</summary>
        protected override void DoAddLoad() {
            // This only queues the query. Its result is written into _productsData by a completion
            // callback and can be read once the load sequence has finished.
            _productsData = AddLoadDataTask(this._sqLiteCommonTaskFactory.CreateGetProductDataList(_type));
        }
        
        /// <summary>Вызывается для выполнения метода сервиса</summary>
        protected override void DoExecuteMethod() {
            // Runs only after a successful load stage, so the callback on the query has already
            // copied its data into _productsData.
            Succeed(new ListResponseData<ProductData>() {
                list = _productsData.value,
            });
        }
        
        /// <summary>Вызывается при прерывании задачи</summary>
        protected override void DoInterrupt() {
        }
        
        /// <summary>Вызывается для освобождения управляемых ресурсов</summary>
        protected override void DoManagedDispose() {
            // Resets the fields to their initial values so the disposed task keeps no factory or
            // loaded data.
            _type = PurchaseItemType.None;
            _sqLiteCommonTaskFactory = null;
            _productsData = null;
        }
    }
}
