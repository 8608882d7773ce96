/*
 * Base for purchase checkout tasks that work on one product and log under the Purchase section.
 * The product is either given to the constructor or supplied later through SetupComplete(product)
 * by subclasses that use the parameterless constructor.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public abstract class PurchaseCheckoutTaskBase<TProduct> : TaskBase where TProduct : class, IProduct
    {
        protected TProduct _product;

        protected PurchaseCheckoutTaskBase([NotNull] TProduct product)
        {
            if (product == null)
                throw new ArgumentNullException("product");

            _product = product;
        }

        protected PurchaseCheckoutTaskBase()
        {}

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Purchase;
            }
        }

        /// <summary>
        /// Stores the product before calling the base SetupComplete, so the product is set by the
        /// time setup counts as complete.
        /// </summary>
        protected void SetupComplete([NotNull] TProduct product)
        {
            if (product == null)
                throw new ArgumentNullException("product");

            _product = product;

            SetupComplete();
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            _product = null;
        }
    }
}
