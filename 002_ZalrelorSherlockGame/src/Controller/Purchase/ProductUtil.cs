/*
 * Links the three ways a product's kind is expressed: the PurchaseItemType value, the product
 * interface used as a generic argument, and the uid string. InvokeActionByType turns a runtime
 * type into a generic call, and GetType parses a uid into a type. The IProductFactory extensions
 * build typed products from ProductData, and GetData checks that each entry carries the payload
 * type its kind needs.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public static class ProductUtil
    {
        /// <summary>
        /// Each supported type maps to one product interface passed to Invoke. None, SpeedUpAction
        /// and any other value that is not listed fall to the default branch and throw
        /// ArgumentException.
        /// </summary>
        public static void InvokeActionByType( PurchaseItemType type, [NotNull] IActionByProductType action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            switch (type)
            {
                case PurchaseItemType.CoinPack:
                    action.Invoke<ICoinPackProduct>();
                    break;
                case PurchaseItemType.RestoreLives:
                    action.Invoke<Model.Player.Lives.IRestoreLivesProduct>();
                    break;
                case PurchaseItemType.UnlimitedLives:
                    action.Invoke<Model.Player.Lives.IUnlimitedLivesProduct>();
                    break;
                case PurchaseItemType.Booster:
                    action.Invoke<IBoosterProduct>();
                    break;
                case PurchaseItemType.KitOfMovesExtended:
                    action.Invoke<IKitOfMovesExtendedProduct>();
                    break;
                default:
                    throw new ArgumentException("Invalid product type!", "type");
            }
        }

        /// <summary>
        /// A uid must have exactly three dot-separated parts starting with "sherlock". For example,
        /// "sherlock.lives.restore" gives RestoreLives and "sherlock.coins.pack1" gives CoinPack,
        /// while "sherlock.coins" throws. An unknown middle part returns None rather than throwing.
        /// </summary>
        public static PurchaseItemType GetType( [NotNull] string uid)
        {
            if (uid == null)
                throw new ArgumentNullException("uid");

            var parts = uid.Split('.');
            if (parts.Length != 3 || parts[0] != "sherlock")
                throw new ArgumentException("Invalid uid format. Should be sherlock.{type}.{item_id}", "uid");

            var type = parts[1];
            switch (type)
            {
                case "coins":
                    return PurchaseItemType.CoinPack;
                case "lives":
                    // The third part matters only for lives. Any value other than "unlimited" or
                    // "restore" leaves the switch and yields None.
                    var sub = parts[2];
                    switch (sub)
                    {
                        case "unlimited":
                            return PurchaseItemType.UnlimitedLives;
                        case "restore":
                            return PurchaseItemType.RestoreLives;
                    }
                    break;
                case "booster":
                    return PurchaseItemType.Booster;
                case "add_moves":
                    return PurchaseItemType.KitOfMovesExtended;
            }

            return PurchaseItemType.None;
        }

        /// <summary>
        /// The purchase item is created first, and the entry's type then picks the factory method
        /// and the payload type it needs. Booster and kit products also take data.count.
        /// </summary>
        public static TProduct CreateProductByData<TProduct>(this IProductFactory factory, ProductData data) where TProduct : class, IProduct
        {
            if (factory == null)
                throw new ArgumentNullException("factory");

            if (data == null)
                throw new ArgumentNullException("data");
            TProduct result;

            var purchaseItem = factory.CreatePurchaseItem(data.purchaseItem);
            var type = data.purchaseItem.type;
            switch (type)
            {
                case PurchaseItemType.CoinPack:
                    var coinPackData = GetData<CoinPackData>(data);
                    result = factory.CreateCoinPack(purchaseItem, coinPackData.amountCoins, coinPackData.badge) as TProduct;
                    break;

                case PurchaseItemType.UnlimitedLives:
                    var unlimitedLivesData = GetData<uint>(data);
                    result = factory.CreateUnlimitedLives(purchaseItem, unlimitedLivesData) as TProduct;
                    break;

                case PurchaseItemType.RestoreLives:
                    // Restoring lives needs no payload beyond the purchase item.
                    result = factory.CreateRestoreLives(purchaseItem) as TProduct;
                    break;

                case PurchaseItemType.Booster:
                    var boosterData = GetData<BoosterData>(data);
                    result = factory.CreateBooster(purchaseItem, boosterData, data.count) as TProduct;
                    break;

                case PurchaseItemType.KitOfMovesExtended:
                    var kitOfMovesExtended = GetData<KitOfMovesExtendedData>(data);
                    result = factory.CreateKitOfMovesExtended(purchaseItem, kitOfMovesExtended.listBoosterTypes,
                        kitOfMovesExtended.listBonusTypes, kitOfMovesExtended.localizedDesc, data.count) as TProduct;
                    break;
                default:
                    throw new ArgumentException("Not defined model creation for type: " + data.purchaseItem.type, "data");
            }

            // `as TProduct` gives null when the built product lacks the requested interface, such
            // as a CoinPack entry asked for as IBoosterProduct. That case becomes an
            // ArgumentException here.
            if (result == null)
                throw new ArgumentException("Product type mismatch for type: " + data.purchaseItem.type + ". Expected: " + typeof(TProduct).Name, "data");
            return result;
        }

        /// <summary>
        /// Builds a product that belongs to a target. The target type is checked before the switch,
        /// and SpeedUpAction is the only type handled.
        /// </summary>
        public static TProduct CreateProductWithTargetByData<TProduct, TTarget>(this IProductFactory factory, ProductData data, TTarget target)
            where TProduct : class, IProduct
            where TTarget : class, IProductTarget
        {
            if (factory == null)
                throw new ArgumentNullException("factory");

            if (data == null)
                throw new ArgumentNullException("data");

            TProduct result;

            var purchaseItem = factory.CreatePurchaseItem(data.purchaseItem);
            var type = data.purchaseItem.type;

            if (!CheckIfTargetCompatible<TTarget>(type))
                throw new ArgumentException("Not compatible target for type: " + type, "type");

            switch (type)
            {
                case PurchaseItemType.SpeedUpAction:
                    var missionAction = target as Model.Investigation.IMissionAction;
                    if (missionAction == null)
                        throw new ArgumentNullException("target");
                    result = factory.CreateSpeedUpActionTimerProduct(purchaseItem, missionAction) as TProduct;
                    break;
                default:
                    throw new ArgumentException("Not defined model creation for type: " + data.purchaseItem.type, "data");
            }

            // Links the new product back to its target before the product is returned.
            target.SetProduct(result);

            return result;
        }

        /// <summary>
        /// Compares the types exactly, so only TTarget equal to IMissionAction passes. A TTarget
        /// that merely implements IMissionAction is rejected.
        /// </summary>
        private static bool CheckIfTargetCompatible<TTarget>(PurchaseItemType type)
        {
            var result = false;

            if (type == PurchaseItemType.SpeedUpAction && typeof(TTarget) == typeof(Model.Investigation.IMissionAction))
                result = true;

            return result;
        }

        /// <summary>
        /// Throws ArgumentException naming both types when the payload type differs, for example a
        /// ProductData&lt;uint&gt; where CoinPackData was expected. Callers check data for null
        /// first.
        /// </summary>
        private static TData GetData<TData>(ProductData data)
        {
            var productData = data as ProductData<TData>;

            if (!(data is ProductData<TData>))
                throw new ArgumentException("Invalid data type. Expected: " + typeof(ProductData<TData>).Name + ", got: " + data.GetType().Name, "data");

            return productData.data;
        }
    }
}
