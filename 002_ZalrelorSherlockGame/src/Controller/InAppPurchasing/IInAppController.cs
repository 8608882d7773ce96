/*
 * Fronts in-app purchasing with tasks. Setup receives a coroutine runner, a task factory and an
 * API factory, and each Create method returns a non-null task. Most task methods line up with
 * IInAppTaskFactory's but leave out the IInAppApi and coroutine-runner arguments that those take.
 */
using System;

using System.Collections.Generic;

using JetBrains.Annotations;

using UnityEngine.Purchasing;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.InAppProduct;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    using Product = UnityEngine.Purchasing.Product;

    public interface IInAppController : IController
    {
        bool isInitialized { get; }

        void Setup([NotNull] ICoroutineRunner coroutineRunner,
            [NotNull] IInAppTaskFactory taskFactory, [NotNull] IInAppApiFactory apiFactory);

        /// <summary>
        /// Takes a single Action&lt;Product&gt; where the factory version takes the two store
        /// purchase handlers.
        /// </summary>
        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppInitialize(ProductCatalog catalog, Action<Product> onInAppPurchased);

        [NotNull]
        ITask<object> CreateInAppPurchase([NotNull, NotEmpty] string productId);

        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppFetchProducts([NotNull, NotEmpty] IList<InAppProductData> fetchList);

        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppGetProductDataList([NotNull, NotEmpty] IList<InAppProductData> productDataList);

        [NotNull]
        ITask<object> CreateConfirmPendingPurchase([NotNull, NotEmpty] string productId);
    }
}
