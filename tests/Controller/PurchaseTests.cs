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
            LocalizationManager.SetLocalizationManager(new LocalizationManager());
            var player = Fake<IPlayer>.New().Returning("get_cash", 30);
            // The bank window closes at once, without a purchase.
            var bank = Fake<IBankController>.New().Returning("CreateShowBankWindow", new TaskSequence());

            var check = new CheckEnoughMoneyTask(bank.Object, player.Object, 50);
            ITaskResult<ITask<object>, object> result = null;
            check.Execute(r => result = r);

            Assert.Single(bank.Calls, c => c.name == nameof(IBankController.CreateShowBankWindow));
            Assert.Equal(PurchaseErrorCode.domain, result.error.domain);
            Assert.Equal(PurchaseErrorCode.PLAYER_HAS_NOT_ENOUGH_MONEY, result.error.code);
        }
    }
}
