/*
 * Creates product objects of each kind from a purchase item plus kind-specific parameters, and
 * builds purchase items from stored data. Most methods only forward their arguments to a product
 * constructor. Booster products also receive the current player from the player controller, so
 * that controller must stay set until the factory is disposed.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Product;


namespace Zalrelor.Sherlock.Game.Controller.Product
{
    public class ProductFactory : Factory, IProductFactory
    {
        /// <summary>
        /// Source of the current player handed to booster products; cleared on dispose.
        /// </summary>
        private IPlayerController _playerController;

        public ProductFactory([NotNull] IPlayerController playerController)
        {
            if (playerController == null)
                throw new ArgumentNullException("playerController");

            _playerController = playerController;
        }

        public ICoinPackProduct CreateCoinPack(IPurchaseItem item, uint amountCoins, ProductBadge badge = ProductBadge.None)
        {
            return new CoinPackProduct(item, amountCoins, badge);
        }

        public IUnlimitedLivesProduct CreateUnlimitedLives(IPurchaseItem item, uint timeSeconds)
        {
            return new UnlimitedLivesProduct(item, timeSeconds);
        }

        public IRestoreLivesProduct CreateRestoreLives(IPurchaseItem item)
        {
            return new RestoreLivesProduct(item);
        }

        public IBoosterProduct CreateBooster(IPurchaseItem item, BoosterType type, int count, int availabilityLevel, string localizedDesc)
        {
            // The current player is read from the controller at the moment the booster is created.
            return new BoosterProduct(item, _playerController.current, type, count, availabilityLevel, localizedDesc);
        }

        /// <summary>
        /// Convenience overload that takes the type and availability level from the booster data
        /// and the description from LangUtil, then defers to the overload above.
        /// </summary>
        public IBoosterProduct CreateBooster(IPurchaseItem item, BoosterData data, int count)
        {
            // Checked up front because data is dereferenced for several of the forwarded
            // arguments.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return CreateBooster(item, data.type, count, data.availabilityLevel, LangUtil.GetBoosterDesc(data.type).ToString());
        }
        public IKitOfMovesExtendedProduct CreateKitOfMovesExtended(IPurchaseItem item, BoosterType[] listBoosterTypes, ComboType[] listBonusTypes, string localizedDesc, int numMoves)
        {
            return new KitOfMovesExtendedProduct(item, listBoosterTypes, listBonusTypes, localizedDesc, numMoves);
        }
        
        public ISpeedUpActionTimerProduct CreateSpeedUpActionTimerProduct(IPurchaseItem item, IMissionAction action)
        {
            return new SpeedUpActionTimerProduct(item, action);
        }

        /// <summary>
        /// data.price is read before anything else, so both data and its price must be set. The
        /// price fields are copied into a Price, with a Currency built from the currency value.
        /// </summary>
        public IPurchaseItem CreatePurchaseItem(PurchaseItemData data)
        {
            PriceData price = data.price;
            return new PurchaseItem(data.uid, data.type, new Price(price.value, new Currency(price.currency), price.priceString, price.shiftStep));
        }

        #region Dispose pattern

        protected override void DoManagedDispose()
        {
            _playerController = null;
        }

        #endregion
    }
}
