using Zalrelor.Sherlock.Game.View.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    /// <summary>
    /// Интерфейс компонента со спецпредложением.
    /// </summary>
    public interface IUILimitedOfferComponent : IUIComponent
    {
        /// <summary>
        /// Takes no arguments, so all data the offer shows must come from elsewhere.
        /// </summary>
        void Setup();
    }
}
