/*
 * Turns a purchased product into the in-game effect it grants, and succeeds with the purchase
 * item's uid. DoExecute first rejects any price not in real currency. It then switches on the
 * purchase item type, casts the shared product data to the payload type that case expects, and
 * asks the consume task factory for a matching consume task. Types with nothing to consume succeed
 * at once; otherwise the consume task runs as a child, and OnConsume turns its outcome into
 * success or a cantConsumeProduct failure.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Purchase
{
    public class SQLiteCheckoutPurchasedTask : SQLiteServiceTask<string>
    {
        private ITimeManager _timeManager;
        private ISQLiteConsumeTaskFactory _consumeTaskFactory;
        private PlayerData _playerData;
        private ProductData _productData;

        /// <summary>
        /// Every dependency is required: each null argument throws ArgumentNullException carrying
        /// its name, before any field is assigned.
        /// </summary>
        public SQLiteCheckoutPurchasedTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ITimeManager timeManager,
            [NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory,
            [NotNull] PlayerData playerData,
            [NotNull] ProductData productData)
            : base(controller)
        {
            if (timeManager == null)
            {
                throw new ArgumentNullException("timeManager");
            }

            if (consumeTaskFactory == null)
            {
                throw new ArgumentNullException("consumeTaskFactory");
            }

            if (playerData == null)
            {
                throw new ArgumentNullException("playerData");
            }

            if (productData == null)
            {
                throw new ArgumentNullException("productData");
            }

            _timeManager = timeManager;
            _consumeTaskFactory = consumeTaskFactory;
            _playerData = playerData;
            _productData = productData;
        }

        protected override void DoExecute()
        {
            var pd = _playerData;
            var prod = _productData;
            var purchaseItem = prod.purchaseItem;
            var price = purchaseItem.price;
            // Only prices in CurrencyType.Real are accepted; any other currency fails before a
            // consume task is built.
            if (price.currency.type != CurrencyType.Real)
            {
                FailWith(
                    ServiceErrorCode.playerPurchasedItemInconsistent,
                    "Can't purchase item with price: " + price,
                    Lang.serviceErrorOnlyPruchaseByRealSupportedMsg);
                return;
            }

            // consumeTask stays null when a case fails or creates nothing, and
            // actionWithoutConsume marks cases that need no consume step; the checks after the
            // switch choose the outcome from these two.
            var consumeTask = null as ITask<object>;
            var actionWithoutConsume = false;
            switch (purchaseItem.type)
            {
                case PurchaseItemType.CoinPack:
                    // When the cast fails, FailByInvalidProductData is called, consumeTask stays
                    // null and control still reaches the isWorkingPhase check below.
                    var pdCoin = prod as ProductData<CoinPackData>;
                    if (pdCoin == null)
                    {
                        FailByInvalidProductData(
                            "Should by ProductData, but product data is " +
                            prod.GetType().Name);
                    }
                    else
                    {
                        // The coin total is amountCoins times the product count, e.g. 100 coins
                        // with count 3 grants 300; the cast applies to amountCoins before the
                        // multiplication.
                        consumeTask = _consumeTaskFactory.CreateCoins(
                            pd,
                            (int) pdCoin.data.amountCoins * pdCoin.count);
                    }

                    break;

                case PurchaseItemType.UnlimitedLives:
                    var pdUnlimLives = prod as ProductData<uint>;
                    if (pdUnlimLives == null)
                    {
                        FailByInvalidProductData(
                            "Should by ProductData, but product data is " +
                            prod.GetType().Name);
                    }
                    else
                    {
                        // The payload is a number of seconds added to the current time, e.g. 3600
                        // sets the end of unlimited lives one hour from now.
                        var unlimLivesEndTime = _timeManager.currentTime.AddSeconds(pdUnlimLives.data);
                        consumeTask = _consumeTaskFactory.CreateUnlimLives(
                            pd,
                            unlimLivesEndTime);
                    }

                    break;

                case PurchaseItemType.RestoreLives:
                    // Restoring lives needs only the player data, so there is no cast here.
                    consumeTask = _consumeTaskFactory.CreateRestoreLives(pd);
                    break;

                case PurchaseItemType.Booster:
                    var pdBooster = prod as ProductData<BoosterData>;
                    if (pdBooster == null)
                    {
                        FailByInvalidProductData(
                            "Should by ProductData, but product data is " +
                            prod.GetType().Name);
                    }
                    else
                    {
                        // The booster payload gives the booster type and the product count gives
                        // how many of it to grant.
                        consumeTask = _consumeTaskFactory.CreateBooster(
                            pdBooster.data.type,
                            pdBooster.count);
                    }
                    break;

                case PurchaseItemType.KitOfMovesExtended:
                    var pdKit = prod as ProductData<KitOfMovesExtendedData>;
                    if (pdKit == null)
                    {
                        FailByInvalidProductData(
                            "Should by ProductData, but product data is " +
                            prod.GetType().Name);
                    }
                    else
                    {
                        var listBoosterTypes = pdKit.data.listBoosterTypes;
                        // A kit with a null booster list grants nothing and succeeds directly. An
                        // empty list still yields a non-null, empty sequence, which then runs as
                        // the child task.
                        if (listBoosterTypes != null)
                        {
                            var boosterTypeCount = listBoosterTypes.Length;
                            // One consume task per list entry, each granting a single booster, so
                            // a list of [A, A, B] grants two A and one B.
                            var seq = CreateSequence();
                            for (var i = 0; i < boosterTypeCount; i++)
                            {
                                var bt = listBoosterTypes[i];
                                seq.Add(
                                    _consumeTaskFactory.CreateBooster(bt, 1), 1);
                            }

                            consumeTask = seq;
                        }
                        else
                        {
                            actionWithoutConsume = true;
                        }
                    }

                    break;
                
                case PurchaseItemType.SpeedUpAction:
                    // Speed-up purchases have no consumable effect here and simply succeed with
                    // the uid.
                    actionWithoutConsume = true;
                    break;

                default:
                    // Unknown purchase item types fail immediately, and the return skips the
                    // checks below.
                    FailWith(
                        ServiceErrorCode.purchaseItemTypeNotSupported,
                        "Consume task fot purchase item type '" + purchaseItem.type + "' is not defined",
                        Lang.serviceErrorNotSupportedPurchaseItemTypeMsg);
                    return;
            }

            if (isWorkingPhase)
            {
                // A null consumeTask with no action-without-consume flag means no consume step
                // could be built for this purchase.
                if (consumeTask == null && !actionWithoutConsume)
                {
                    FailWith(
                        ServiceErrorCode.purchaseItemTypeNotSupported,
                        "Consume task fot purchase item type '" + purchaseItem.type + "' is not defined",
                        Lang.serviceErrorNotSupportedPurchaseItemTypeMsg);
                }
                else if (actionWithoutConsume)
                {
                    Succeed(_productData.purchaseItem.uid);
                }
                else
                {
                    // The purchase completes only when this child task reports back to OnConsume.
                    ExecuteChildTask<object>(consumeTask, OnConsume);
                }
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _consumeTaskFactory = null;
            _playerData = null;
            _productData = null;
        }

        /// <summary>
        /// Ignores the child result once the task has left its working phase. Otherwise success
        /// yields the purchase item uid and an error fails with cantConsumeProduct, keeping the
        /// child's error attached.
        /// </summary>
        private void OnConsume(ITaskResult<ITask<object>, object> res)
        {
            if (isWorkingPhase)
            {
                if (res.error == null)
                {
                    Succeed(_productData.purchaseItem.uid);
                }
                else
                {
                    FailWith(
                        ServiceErrorCode.cantConsumeProduct,
                        "Can't consume product",
                        Lang.serviceErrorCantConsumeProductMsg,
                        res.error);
                }
            }
        }

        /// <summary>
        /// callerMemberName is filled in by the compiler with the calling member's name (DoExecute
        /// here) and goes into the failure reason through GetReason.
        /// </summary>
        private void FailByInvalidProductData(string desc, [CallerMemberName] string callerMemberName = null)
        {
            FailWith(
                ServiceErrorCode.invalidProductData,
                GetReason(desc, callerMemberName),
                Lang.serviceErrorInvalidProductDataMsg);
        }

        /// <summary>
        /// Each call returns a new, empty sequence, so sequences are never shared between
        /// executions.
        /// </summary>
        private ITaskSequence<object> CreateSequence()
        {
            return new TaskSequence<object>();
        }
    }
}
