/*
 * Defines the error domain and numeric codes for bank tasks. LoadIconProductsResourcesTask reports
 * the not-loaded, load-failed and incompatible-type codes under this domain.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public static class BankErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Bank";

        public const int UNKNOWN = 0;
        public const int PRODUCTS_ARE_NOT_LOADED = 1;
        public const int LOAD_FAILED = 2;
        public const int INCOMPATIBLE_PRODUCT_TYPE = 3;
    }
}
