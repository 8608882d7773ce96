using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
	/// <summary>
	/// Tasks here take their window from the caller rather than creating it.
	/// </summary>
	public interface IBankTaskFactory : IFactory
    {
		/// <summary>
		/// Создает задачу показа окна банка.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowBankWindow([NotNull] IUIBankWindow window);

        /// <summary>
        /// Loads icons for every product of the given item type; the type argument must be a class
        /// implementing IIconProduct.
        /// </summary>
        [NotNull]
        ITask<object> CreateLoadIconResources<TIconProduct>(PurchaseItemType itemType) where TIconProduct : class, IIconProduct;
		
		/// <summary>
		/// Создает задачу для покупки продукта за внутреигровую валюту.
		/// </summary>
        ITask<object> CreateCoinPackProductCheckout([NotNull] ICoinPackProduct product);
	}
}
