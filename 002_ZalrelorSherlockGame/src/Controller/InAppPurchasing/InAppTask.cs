/*
 * Base for Unity IAP tasks: subclasses hand in the IAP API through SetupComplete. The base
 * supplies the InApp error domain and log section, and a check that fails the task when IAP is not
 * initialized. It also has a helper that fails with a wrapped Unity IAP error, and a lookup that
 * fills product data with store prices. The non-generic variant serves tasks that return no result
 * data.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    using System;
    using System.Collections.Generic;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
    using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
    using Zalrelor.Sherlock.Game.Model.InAppProduct;
    using Zalrelor.UnityCoreLib.Core.Error;
    using Zalrelor.UnityCoreLib.Core.Logger;
    using JetBrains.Annotations;
    using UnityEngine;
    using UnityEngine.Purchasing;

    public abstract class InAppTask<TResultData> : TaskBase<TResultData>
    {
        protected IInAppApi _inAppApi;

        protected override string errorDomain => InAppErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.InApp;

        protected void SetupComplete([NotNull] IInAppApi inAppApi)
        {
            this._inAppApi = inAppApi ?? throw new ArgumentNullException(nameof(inAppApi));

            this.SetupComplete();
        }

        /// <summary>
        /// Logs the parent error, then fails with an Error that keeps it under the "parentError"
        /// key of its extra data; the localized message is stored in its string form.
        /// </summary>
        protected void FailWithUnityIapError<TError>(int errorCode, string description, Localization.ILocalizedString message, TError parentError)
        {
            ULog.Warn(this.GetReason(parentError.ToString(), nameof(FailWithUnityIapError)));

            Console.WriteLine("FailWithUnityIAPError: " + parentError);

            var error = new Error(
                this.errorDomain,
                errorCode,
                description,
                message.ToString(),
                null,
                null,
                new Dictionary<string, TError>
                {
                    { "parentError", parentError }
                });

            base.Fail(error);
        }

        protected bool CheckIsInitializedOrFail()
        {
            // Callers should return when this gives false, since the task has already failed by
            // then.
            if (this._inAppApi.isInitialized)
                return true;

            this.FailWith(
                InAppErrorCode.domain,
                5,
                "Unity IAP hasn't been initialized yet!",
                Lang.inAppErrorInitializeIsRequiredMsg);

            return false;
        }

        /// <summary>
        /// For each requested item, finds the store product whose definition id equals its storeId,
        /// copies the localized price, currency code and price string into it, and adds it to the
        /// result. Unmatched items are dropped and the result follows fetchList order, so a request
        /// for [A, B] with only B in the store gives [B].
        /// </summary>
        protected IList<InAppProductData> FetchProductData(IList<InAppProductData> fetchList)
        {
            var products = this._inAppApi.products;

            var result = new List<InAppProductData>();

            for (var i = 0; i < fetchList.Count; i++)
            {
                var productData = fetchList[i];

                for (var j = 0; j < products.Count; j++)
                {
                    var product = products[j];

                    if (product.definition.id == productData.storeId)
                    {
                        var metadata = product.metadata;

                        productData.price = metadata.localizedPrice;
                        productData.currencyCode = metadata.isoCurrencyCode;
                        productData.localizedPriceString = metadata.localizedPriceString;

                        result.Add(productData);
                        break;
                    }
                }
            }

            return result;
        }

        protected override void WillDispose()
        {
            base.WillDispose();

            this._inAppApi = null;
        }
    }

    public abstract class InAppTask : InAppTask<object>
    {
    }
}
