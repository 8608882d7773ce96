using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// View прелодера расследования.
    /// </summary>
    public interface IInvestigationPreloaderView : IPreloaderView
    {
        /// <summary>
        /// Триггер кнопки запуска расследования.
        /// </summary>
        ITrigger launchTrigger { get; }

        /// <summary>
        /// Загружается ли расследование.
        /// </summary>
        bool isLoading { get; set; }
    }
}
