/*
 * Builds the SQLite-backed info tasks. Each factory method resolves a task type through the
 * dependency injection base, runs its Setup with the caller's arguments, and returns the
 * configured task as an ITask for the caller to execute. Setup must run here, before the task is
 * returned, because the tasks check at execution that setup was completed and fail otherwise.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Info
{
    public class SQLiteInfoServiceTaskFactory : SQLiteServiceTaskFactory, IInfoServiceTaskFactory
    {
        /// <param name="dependencyInjection">Стороннний DI библиотека</param>
        public SQLiteInfoServiceTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection) {}

        /// <summary>Создает задачу загрузки продуктов</summary>
        /// <param name="type">Тип продуктов</param>
        public ITask<ListResponseData<ProductData>> CreateLoadProducts(PurchaseItemType type) {
            var task = Resolve<SQLiteLoadProductsTask>();
            // An undefined PurchaseItemType makes Setup throw here, before any task is returned.
            task.Setup(type);

            return task;
        }
        
        /// <summary>Создает задачу загрузки сохраненных данный по игре</summary>
        public ITask<LoadSavedGameResponseData> CreateLoadSavedGameData() {
            var task = Resolve<SQLiteLoadSavedGameTask>();
             task.Setup();

             return task;
        }
        
        /// <summary>Вызывается для освобождения управляемых ресурсов</summary>
        protected override void DoManagedDispose() {}
    }
}
