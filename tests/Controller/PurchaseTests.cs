/*
 * Checks CheckEnoughMoneyTask with a price of 50 and a player holding 30. The task opens the bank
 * window once, and when that window ends with the player still short, it fails with
 * PLAYER_HAS_NOT_ENOUGH_MONEY in the purchase error domain.
 */
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.Controller
{
    public class PurchaseTests
    {
        [Fact]
        public void PurchaseIsRefusedWhilePlayerStaysShortOfCoins()
        {
            // The localization manager is static and shared by the tests; the assembly setting
            // keeps tests from running in parallel.
            LocalizationManager.SetLocalizationManager(new LocalizationManager());
            var player = Stand<IPlayer>.New(("get_cash", 30));
            // The bank window closes at once, without a purchase.
            var bank = Stand<IBankController>.New(("CreateShowBankWindow", new TaskSequence()));

            var check = new CheckEnoughMoneyTask(bank, player, 50);
            ITaskResult<ITask<object>, object> result = null;
            check.Execute(r => result = r);

            // Single: the bank is offered once and not opened again after it closes without a
            // purchase.
            Assert.Single(Stand<IBankController>.Of(bank).calls, c => c.name == nameof(IBankController.CreateShowBankWindow));
            Assert.Equal(PurchaseErrorCode.domain, result.error.domain);
            Assert.Equal(PurchaseErrorCode.PLAYER_HAS_NOT_ENOUGH_MONEY, result.error.code);
        }
    }
}
