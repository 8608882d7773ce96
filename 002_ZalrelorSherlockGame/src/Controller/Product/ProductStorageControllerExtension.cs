/*
 * Helpers that attach product data from the product storage to models that show purchasable items.
 * FilterNotLoadedProducts picks out the models that still lack a product. If the storage already
 * holds a loaded product list for that type, it tries to fill them on the spot through a
 * caller-supplied setProduct delegate, and it returns only what still needs loading.
 * SetModelProducts applies that delegate to every model and reports whether all calls succeeded.
 * AddLoadProducts hands a CreateAndAddToSequenceLoadProductsAction to
 * ProductUtil.InvokeActionByType; the action's generic Invoke adds a load-products task to the
 * sequence.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Расширение для контроллера хранилища продуктов.
    /// </summary>
    public static class ProductStorageControllerExtension
    {
        /// <summary>
        /// Отфильтровать продукты, которые еще не загружены.
        /// Если остались незагруженные продукты, то формирует список незагруженных продуктов.
        /// Если все продукты загружены, то выполняет заполнение.
        /// </summary>
        /// <typeparam name="TProductModel">Модель продукта.</typeparam>
        /// <typeparam name="TProduct">Тип продукта.</typeparam>
        /// <param name="productStorageController">Контроллер хранилища продутов.</param>
        /// <param name="productModelList">Список.</param>
        /// <param name="type">Тип.</param>
        /// <param name="setProduct">Метод установки продукта.</param>
        public static IReadOnlyList<TProductModel> FilterNotLoadedProducts<TProductModel, TProduct>([NotNull] this IProductStorageController productStorageController, [CanBeNull] IReadOnlyList<TProductModel> productModelList, PurchaseItemType type, [NotNull] Func<IRemoteModelList<TProduct>, TProductModel, bool> setProduct)
            where TProductModel : class, IProductModel<TProduct>
            where TProduct : class, IProduct
        {
            if (productStorageController == null) throw new ArgumentNullException(nameof(productStorageController));
            if (setProduct == null) throw new ArgumentNullException(nameof(setProduct));
            if (type == PurchaseItemType.None) throw new ArgumentOutOfRangeException(nameof(type));

            // A null input list yields null, which callers such as CreateLoadBoosterProducts treat
            // as nothing to load.
            if (productModelList != null)
            {
                var filteredList = new List<TProductModel>();
                for (int i = 0, iMax = productModelList.Count; i < iMax; i++)
                {
                    var model = productModelList[i];
                    // Null entries are dropped, as are models that already have a product: [A with
                    // a product, B without, null] filters to [B].
                    if (model == null) continue;

                    // В кэше нет данного продукта.
                    if (model.product == null) filteredList.Add(model);
                }

                if (filteredList.Count > 0)
                {
                    // Filling is tried only when the storage's product list for this type has
                    // finished loading. Otherwise the unfilled models are returned so that a
                    // loading task can handle them.
                    var productList = productStorageController.GetProducts<TProduct>(type);
                    if (productList.state == RemoteModelLoadState.Loaded)
                    {
                        var success = SetModelProducts(filteredList, productList, setProduct);
                        if (success)
                        {
                            // Null signals that every filtered model received its product, so no
                            // load is needed.
                            return null;
                        }
                    }
                }

                // Returned when the list is not loaded yet or when any setProduct call failed. In
                // that case it still holds models that were filled during a partly successful
                // pass. When no model lacked a product, this is an empty list rather than null.
                return filteredList;
            }

            return null;
        }

        /// <summary>
        /// Установить информацию о продуктах для списка.
        /// </summary>
        /// <typeparam name="TProductModel">Модель продукта.</typeparam>
        /// <typeparam name="TProduct">Тип продукта.</typeparam>
        /// <param name="productModelList">Список моделей продуктов.</param>
        /// <param name="productList">Список продуктов.</param>
        /// <param name="setProduct">Метод установки продукта.</param>
        /// <returns>Успешно ли выполнено заполнение.</returns>
        public static bool SetModelProducts<TProductModel, TProduct>([NotNull] this IReadOnlyList<TProductModel> productModelList, [NotNull] IRemoteModelList<TProduct> productList, [NotNull] Func<IRemoteModelList<TProduct>, TProductModel, bool> setProduct)
            where TProductModel : IProductModel<TProduct>
            where TProduct : class, IProduct
        {
            if (productList == null) throw new ArgumentNullException();
            if (productModelList == null) throw new ArgumentNullException(nameof(productModelList));
            if (setProduct == null) throw new ArgumentNullException(nameof(setProduct));

            var success = true;
            // Every model is visited even after a failure, so one missing product does not stop
            // the others from being filled. The result is false if any call returned false.
            for (int i = 0, iMax = productModelList.Count; i < iMax; i++)
            {
                var model = productModelList[i];
                if (!setProduct(productList, model)) success = false;
            }

            return success;
        }

        /// <summary>
        /// Добавить задачи на загрузку продуктов в последовательность.
        /// </summary>
        /// <param name="productStorageController">Контроллер хранилища продуктов.</param>
        /// <param name="sequence">Последовательность.</param>
        /// <param name="type">Тип.</param>
        public static void AddLoadProducts([NotNull] this IProductStorageController productStorageController, PurchaseItemType type, [NotNull] Zalrelor.UnityCoreLib.Task.ITaskSequence<object> sequence)
        {
            if (productStorageController == null) throw new ArgumentNullException(nameof(productStorageController));
            if (sequence == null) throw new ArgumentNullException(nameof(sequence));
            // Only defined values other than None pass; for example, a value cast from an
            // out-of-range integer throws InvalidEnumArgumentException.
            if (!Enum.IsDefined(typeof(PurchaseItemType), type) || type == PurchaseItemType.None) throw new System.ComponentModel.InvalidEnumArgumentException(nameof(type), (int)type, typeof(PurchaseItemType));

            try
            {
                var action = new CreateAndAddToSequenceLoadProductsAction(productStorageController, type, sequence);
                Purchase.ProductUtil.InvokeActionByType(type, action);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException($"Type <{type}> is invalid", nameof(type), ex);
            }
        }
    }

    /// <summary>
    /// Действие над <see cref="IActionByProductType"/> для формирования и добавления в последовательность задачи загрузки продуктов.
    /// </summary>
    internal class CreateAndAddToSequenceLoadProductsAction : Zalrelor.Sherlock.Game.Controller.Purchase.IActionByProductType
    {
        private readonly IProductStorageController _productStorageController;
        private readonly PurchaseItemType _type;
        private readonly UnityCoreLib.Task.ITaskSequence<object> _sequence;

        /// <summary>
        /// Captures the storage, the type and the sequence, so that the generic Invoke can build
        /// the load task without further arguments.
        /// </summary>
        internal CreateAndAddToSequenceLoadProductsAction(IProductStorageController productStorageController, PurchaseItemType type, UnityCoreLib.Task.ITaskSequence<object> sequence)
        {
            _productStorageController = productStorageController;
            _type = type;
            _sequence = sequence;
        }

        /// <summary>
        /// Called with a concrete product type; asks the storage for its load-products task for
        /// _type and appends that task to the sequence.
        /// </summary>
        public void Invoke<TProduct>() where TProduct : class, IProduct
        {
            _sequence.Add(_productStorageController.CreateLoadProducts<TProduct>(_type), 1f);
        }
    }
}
