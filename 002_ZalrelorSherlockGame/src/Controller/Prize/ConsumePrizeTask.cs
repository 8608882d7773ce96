/*
 * Grants one prize to the player: DoExecute switches on the prize type and routes the count to the
 * inventory for boosters, to the player controller for coins and stars, or to the lives controller
 * for lives. It then marks the task succeeded. Each branch finishes synchronously inside
 * DoExecute, so the task has a result by the time the call returns. An unrecognised type ends the
 * task through FailWith with the INVALID_PRIZE_TYPE code. The five collaborators come in once
 * through the constructor and are released in DoManagedDispose.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    /// <summary>
    /// Task for consuming Prize 
    /// </summary>
    public class ConsumePrizeTask : TaskBase
    {
        private IPlayerController _playerController;
        private IInventoryController _inventoryController;
        private ILivesController _livesController;
        private IPrize _prize;
        private IOptions _options;

        /// <summary>
        /// All five dependencies are required; any null throws ArgumentNullException before any
        /// field is assigned.
        /// </summary>
        public ConsumePrizeTask([NotNull] IPlayerController playerController, [NotNull] ILivesController livesController, [NotNull] IInventoryController inventoryController,[NotNull] IPrize prize, [NotNull] IOptions options)
        {
            if (playerController == null) throw new ArgumentNullException(nameof(playerController));
            if (livesController == null) throw new ArgumentNullException(nameof(livesController));
            if (inventoryController == null) throw new ArgumentNullException(nameof(inventoryController));
            if (prize == null) throw new ArgumentNullException(nameof(prize));
            if (options == null) throw new ArgumentNullException(nameof(options));

            this._playerController = playerController;
            this._livesController = livesController;
            this._inventoryController = inventoryController;
            this._prize = prize;
            this._options = options;
        }
        
        protected override string errorDomain => PrizeErrorCode.domain;
        protected override LogSection defaultLogSection => LogSection.Prize;

        protected override void DoExecute()
        {
            switch (_prize.type)
            {
                case PrizeType.Booster:
                    // For boosters the prize's itemId selects the booster type; for every prize
                    // type the count is cast to int before use.
                    ConsumeBooster(_prize.itemId, (int)_prize.count); 
                    break;
                case PrizeType.Coins:
                    ConsumeCoins((int)_prize.count);
                    break;
                case PrizeType.Lives:
                    ConsumeLives((int)_prize.count);
                    break;
                case PrizeType.Stars:
                    ConsumeStars((int)_prize.count);
                    break;
                // Any type other than the four handled ones fails the task under the prize error
                // domain, with a log message and a localized message.
                default:
                    FailWith(
                        PrizeErrorCode.INVALID_PRIZE_TYPE, 
                        "Prize consumption failed due to invalid prize type.",
                        Localization.Generated.Lang.prizeErrorConsumePrizeFailedInvalidPrizeTypeMsg
                    );
                    break;
            }
        }
        /// <summary>
        /// Nothing to cancel here, because every consumption path completes inside DoExecute.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _playerController = null;
            _inventoryController = null;
            _livesController = null;
            _options = null;
            _prize = null;
        }

        private void ConsumeBooster(int prizeItemId, int prizeCount)
        {
            // itemId is reinterpreted directly as a BoosterType value, so the item id must match
            // the enum's numbering.
            var boosterType = (Model.Booster.BoosterType)prizeItemId;
            _inventoryController.AddBoosters(boosterType, prizeCount, ItemAcquireContext.Prize);

            Succeed();
        }

        /// <summary>
        /// Lives are capped at options.livesMax. With 3 lives, a max of 5 and a prize of 4, only 2
        /// are added. At or above the max nothing is added, yet the task still succeeds, so the
        /// surplus of the prize is dropped.
        /// </summary>
        private void ConsumeLives(int prize)
        {
            var livesCount = _livesController.lives.count;
            var livesMax = _options.livesMax;

            if (livesCount < livesMax)
            {
                var addLivesCount = prize;
                if (livesCount + addLivesCount > livesMax)
                {
                    addLivesCount = livesMax - livesCount;
                }

                _livesController.AddLives(addLivesCount, ItemAcquireContext.Prize);
            }


            Succeed();
        }

        private void ConsumeCoins(int prize)
        {
            _playerController.AddCoins(prize, ItemAcquireContext.Prize);

            Succeed();
        }

        private void ConsumeStars(int prize)
        {
            _playerController.AddStars(prize, ItemAcquireContext.Prize);

            Succeed();
        }
    }
}
