/*
 * Declares the bank controller. Setup gives it window, purchase, bank-task and common factories.
 * It offers a task that shows the bank window, and it acts as the checkout for coin pack products
 * through IPurchaseCheckout.
 */
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
	public interface IBankController : IController, IPurchaseCheckout<ICoinPackProduct>
	{
		void Setup([NotNull] Window.IWindowController windowController,
			[NotNull] Purchase.IPurchaseController purchaseController,
			[NotNull] IBankTaskFactory taskFactory,
			[NotNull] ICommonFactory commonFactory);
		
		ITask<object> CreateShowBankWindow();
	}
}
