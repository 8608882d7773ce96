using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Creates the tasks behind product storage loading and in-app purchase setup.
    /// </summary>
    public interface IProductStorageTaskFactory : IFactory
    {
        /// <summary>
        /// Создать задачу на загрузку информации о продуктов в локальное хранилише.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<IRemoteModelList<TProduct>> CreateLoadProducts<TProduct>(
            PurchaseItemType type,
            IRemoteModelList<TProduct> remoteList)
            where TProduct : class, IProduct;

        /// <summary>
        /// Создать задачу на загрузку информации о покупных товаров.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<IRemoteModelList<ProductData>> CreateLoadProductsData(
            PurchaseItemType type,
            IRemoteModelList<ProductData> remoteList);

        /// <summary>
        /// Создать задачу на загрузку информации о покупных товаров.
        /// </summary>
        /// <param name="type">Тип покупного товара.</param>
        /// <param name="targets">Список мишеней.</param>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<System.Collections.Generic.IList<TProduct>> CreateLoadProductsWithTargets<TProduct, TTarget>(
            PurchaseItemType type,
            [NotEmpty, NotNull] System.Collections.Generic.IList<TTarget> targets,
            IRemoteModelList<ProductData> remoteList)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget;

        /// <summary>
        /// Создать задачу на загрузку информации о покупном товаре.
        /// </summary>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<TProduct> CreateLoadProduct<TProduct>(string uid)
            where TProduct : class, IProduct;

        /// <summary>
        /// Создать задачу на загрузку информации о покупных товаров.
        /// </summary>
        /// <param name="boosters">Бустеры на складе.</param>
        /// <returns>Задача.</returns>
        [CanBeNull]
        ITask<object> CreateLoadBoosterProducts([CanBeNull] IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters);

        /// <summary>
        /// Создать задачу на инициализацию покупного.
        /// </summary>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<object> CreateInitializeInAppPurchase();
    }
}
