/*
 * Buys a product for coins by checking the price currency and the player's cash, choosing a
 * consume task by purchase item type, subtracting the price from the in-memory player data, and
 * running the consume task as a child. OnConsume then saves the cash field and completes the task.
 * RestoreLives, Booster and KitOfMovesExtended with booster types go through a consume task, while
 * SpeedUpAction and a kit with no booster types skip it and save cash at once. The deduction comes
 * before any child task starts, so OnComplete puts it back if the task ends with an error.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Purchase
{
    /// <summary>
    /// Задача: Покупка товара.
    /// </summary>
    public class SQLitePurchaseTask : SQLiteServiceTask<object>
    {
        /// <summary>
        /// Фабрика для SQLite задач-конструкторов таблиц.
        /// </summary>
        private ISQLiteTableTaskFactory _tableTaskFactory;

        /// <summary>
        /// Фабрика для SQLite задач списания.
        /// </summary>
        private ISQLiteConsumeTaskFactory _consumeTaskFactory;

        /// <summary>
        /// Данные игры.
        /// </summary>
        private PlayerData _playerData;

        /// <summary>
        /// Данные товара.
        /// </summary>
        private ProductData _productData;

        /// <summary>
        /// Вычитаемая сумма.
        /// </summary>
        private int _withdraw;

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="SQLitePurchaseTask"/> класса.
        /// </summary>
        /// <param name="controller">Контроллер SQLite.</param>
        /// <param name="tableTaskFactory">Фабрика для SQLite задач-конструкторов таблиц.</param>
        /// <param name="consumeTaskFactory">Фабрика для SQLite задач списания.</param>
        /// <param name="playerData">Данные текущего игрока.</param>
        /// <param name="productData">Данные о покупаемом товаре.</param>
        public SQLitePurchaseTask([NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory,
            [NotNull] PlayerData playerData,
            [NotNull] ProductData productData) : base(controller)
        {
            if (tableTaskFactory == null)
                throw new ArgumentNullException("tableTaskFactory");

            if (consumeTaskFactory == null)
                throw new ArgumentNullException("consumeTaskFactory");

            if (playerData == null)
                throw new ArgumentNullException("playerData");

            if (productData == null)
                throw new ArgumentNullException("productData");

            // The controller argument is handed to the base class and is not checked here; the
            // other four references are stored only after all of them pass the null checks.
            _tableTaskFactory = tableTaskFactory;
            _consumeTaskFactory = consumeTaskFactory;
            _playerData = playerData;
            _productData = productData;
        }

        /// <inheritdoc />
        protected override void DoExecute()
        {
            var playerData = _playerData;
            var productData = _productData;

            var purchaseItem = productData.purchaseItem;
            var price = purchaseItem.price;

            ULog.Info($"{nameof(SQLitePurchaseTask)}: purchase {productData} [cash: {playerData.cash}]");

            // Only coin prices are accepted; this fails with code 3 before cash is touched, so
            // _withdraw is still 0 and OnComplete adds nothing back.
            if (price.currency.type != CurrencyType.Coins)
            {
                FailWith(3,
                    $"Can't purchase item with price: {price}", lang.serviceErrorOnlyPurchaseByCoinsSupportedMsg);
                return;
            }

            // A balance equal to the price passes: with cash 50 and price 50 the purchase goes on
            // and cash ends at 0.
            if (playerData.cash < price.value)
            {
                FailWith(4,
                    $"Not enough money: {playerData.cash}, price: {price.value}", lang.serviceErrorNotEnoughMoneyMsg);
                return;
            }

            // After the switch, either consumeTask is set or needToSaveCashByConsumeAction is
            // true; if neither holds, the purchase fails with code 5 instead of charging for
            // nothing.
            ITask<object> consumeTask = null;
            var needToSaveCashByConsumeAction = false;

            switch (purchaseItem.type)
            {
                case PurchaseItemType.RestoreLives:

                    consumeTask = _consumeTaskFactory.CreateRestoreLives(playerData);

                    break;

                case PurchaseItemType.Booster:

                    // The product must be a ProductData<BoosterData>; with a null cast this fails
                    // with code 9 and breaks with consumeTask still null, so no cash is deducted
                    // afterwards.
                    var boosterProductData = productData as ProductData<BoosterData>;

                    if (boosterProductData == null)
                    {
                        FailByInvalidProductData(
                            $"Should by ProductData, but product data is {productData.GetType().Name}");
                    }
                    else
                    {
                        var boosterData = boosterProductData.data;
                        var boosterType = boosterData.type;
                        // The booster count comes from the product itself, so one consume task
                        // grants the whole bundle.
                        var boosterCount = boosterProductData.count;

                        consumeTask = _consumeTaskFactory.CreateBooster(boosterType, boosterCount);
                    }

                    break;

                case PurchaseItemType.KitOfMovesExtended:

                    var kitOfMovesExtendedData = productData as ProductData<KitOfMovesExtendedData>;

                    if (kitOfMovesExtendedData == null)
                    {
                        FailByInvalidProductData(
                            $"Should by ProductData, but product data is {productData.GetType().Name}");
                    }
                    else
                    {
                        var listBoosterTypes = kitOfMovesExtendedData.data.listBoosterTypes;

                        // A kit with a null or empty booster list has nothing to grant, so only
                        // the cash is saved.
                        if (listBoosterTypes != null && listBoosterTypes.Length > 0)
                        {
                            var sequence = CreateSequence();
                            for (int i = 0, imax = listBoosterTypes.Length; i < imax; i++)
                            {
                                var boosterType = listBoosterTypes[i];

                                // Each entry grants exactly one booster, so a list holding the
                                // same type twice adds two separate tasks and grants two of it.
                                sequence.Add(_consumeTaskFactory.CreateBooster(boosterType, 1), 1f);
                            }

                            consumeTask = sequence;
                        }
                        else
                        {
                            needToSaveCashByConsumeAction = true;
                        }
                    }

                    break;
                case PurchaseItemType.SpeedUpAction:
                    // This item type has no consume step here; the purchase only withdraws and
                    // saves cash.
                    needToSaveCashByConsumeAction = true;
                    break;
                default:
                    FailWith(5,
                        $"Consume task fot purchase item type '{purchaseItem.type}' is not defined",
                        lang.serviceErrorNotSupportedPurchaseItemTypeMsg);
                    return;
            }

            // Runs only while the task is still working, so a failure raised inside the switch
            // does not lead on to a deduction.
            if (isWorkingPhase)
            {
                if (consumeTask == null && !needToSaveCashByConsumeAction)
                {
                    FailWith(5,
                        $"Consume task fot purchase item type '{purchaseItem.type}' is not defined",
                        lang.serviceErrorNotSupportedPurchaseItemTypeMsg);
                    return;
                }

                // The price is cast to int and remembered for OnComplete: cash 100 and price 30
                // gives _withdraw 30 and cash 70.
                _withdraw = (int)price.value;
                playerData.cash -= _withdraw;

                // Both paths end in SaveCashAndComplete; the consume path reaches it only through
                // OnConsume after the child task succeeds.
                if (needToSaveCashByConsumeAction)
                {
                    SaveCashAndComplete();
                }
                else
                {
                    // Списываем сумму
                    ExecuteChildTask(consumeTask, OnConsume);
                }
            }
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
            // Ничего не делаем
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _tableTaskFactory = null;
            _consumeTaskFactory = null;
            _playerData = null;
            _productData = null;
        }

        /// <inheritdoc/>
        protected override void OnComplete()
        {
            // The base completion runs first, then the refund is applied, so it reads the final
            // result.
            base.OnComplete();

            // Any failure after the deduction puts the amount back: if saving cash fails after 100
            // became 70, cash returns to 100. A failure before the deduction adds 0.
            if (result.error != null)
            {
                _playerData.cash += _withdraw;
            }
        }

        /// <summary>
        /// На консьюм продукта.
        /// </summary>
        /// <param name="res">Результат.</param>
        private void OnConsume(ITaskResult<ITask<object>, object> res)
        {
            // Callbacks that arrive after the task has left its working phase are ignored.
            if (isWorkingPhase)
            {
                if (res.error == null)
                {
                    SaveCashAndComplete();
                }
                else
                {
                    // A failed consume step fails the purchase with code 6 and keeps the child
                    // error as the cause; OnComplete then restores the cash.
                    FailWith(6, "Can't consume product",
                        lang.serviceErrorCantConsumeProductMsg, res.error);
                }
            }
        }

        /// <summary>
        /// Отменить работу с указанием кода ошибки: Невалидные данные продукта.
        /// </summary>
        /// <param name="desc">Описания ошибки.</param>
        /// <param name="callerMemberName">Имя вызывающего метода.</param>
        private void FailByInvalidProductData(string desc, [CallerMemberName] string callerMemberName = null)
        {
            // Code 9 marks bad product data; GetReason combines the description with the name of
            // the calling method filled in by CallerMemberName.
            FailWith(9, GetReason(desc, callerMemberName),
                lang.serviceErrorInvalidProductDataMsg);
        }

        /// <summary>
        /// Создает последовательность.
        /// </summary>
        /// <returns>Последовательность.</returns>
        private ITaskSequence<object> CreateSequence()
        {
            // The sequence is built directly rather than through a factory; its tasks are added
            // with weight 1f each in DoExecute.
            return new TaskSequence<object>();
        }

        /// <summary>
        /// Сохраняет игровые кристаллы и завершает работу.
        /// </summary>
        private void SaveCashAndComplete()
        {
            // Only the cash column is written, since boosters or lives are stored by the consume
            // tasks themselves.
            var task = CreateSavePlayerParam(_tableTaskFactory, _playerData, nameof(_playerData.cash));

            // Saving is the final child step; a save failure ends the task with code 2, and a
            // success completes the purchase.
            ExecuteChildTaskAndComplete(task, 2,
                "Can't save player cash", lang.serviceErrorSaveDataFailedMsg);
        }
    }
}
