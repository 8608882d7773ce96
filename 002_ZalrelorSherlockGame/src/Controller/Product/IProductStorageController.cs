using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Loads products into local storage and reads them back by type and target.
    /// </summary>
    public interface IProductStorageController : IController
    {
        /// <summary>
        /// Local product storage.
        /// </summary>
        IProductStorage storage { get; }

        void Setup(
            [NotNull] IProductStorageModelFactory modelFactory,
            [NotNull] IProductStorageTaskFactory taskFactory,
            [NotNull] IProductFactory productFactory);

        /// <summary>
        /// Starts in-app purchase initialization.
        /// </summary>
        void InitializeInAppPurchase();

        /// <summary>
        /// Получить список продуктов из локального хранилища.
        /// </summary>
        [NotNull]
        IRemoteModelList<TProduct> GetProducts<TProduct>(PurchaseItemType type)
            where TProduct : class, IProduct;

        /// <summary>
        /// Получить продукт из локального хранилища по её меткам.
        /// </summary>
        /// <param name="type">Тип покупного товара. </param>
        [CanBeNull]
        TProduct GetProduct<TProduct>(PurchaseItemType type)
            where TProduct : class, IProduct;

        /// <summary>
        /// Удалить продукт из локального хранилища.
        /// </summary>
        /// <param name="productWithTarget">Продукт для удаления.</param>
        void DisposeProduct<TTarget>(IProductWithTarget<TTarget> productWithTarget)
            where TTarget : class, IProductTarget;

        /// <summary>
        /// Получить продукт из локального хранилища по её меткам.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <param name="target">Мишень.</param>
        [CanBeNull]
        TProduct GetProduct<TProduct, TTarget>(PurchaseItemType type, TTarget target)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget;

        /// <summary>
        /// Создать задачу на загрузку информации о продуктах в локальное хранилише.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<IRemoteModelList<TProduct>> CreateLoadProducts<TProduct>(
            PurchaseItemType type)
            where TProduct : class, IProduct;

        /// <summary>
        /// Создать задачу на загрузку информации о продуктах в локальное хранилише.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <param name="targets">Список мишеней.</param>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<System.Collections.Generic.IList<TProduct>> CreateLoadProductsWithTargets<TProduct, TTarget>(
                        PurchaseItemType type,
            System.Collections.Generic.IList<TTarget> targets)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget;

        /// <summary>
        /// Создать задачу на загрузку информации о продукте в локальное хранилише.
        /// </summary>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<TProduct> CreateLoadProduct<TProduct>(string uid)
            where TProduct : class, IProduct;
    }
}
