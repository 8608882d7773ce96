using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Представление окна прелоадера после авторизации.
    /// </summary>
    public interface IMainPreloaderView : IPreloaderWithProgressView
    {
        /// <summary>
        /// Показывают view активности при загрузке с таймингами для показывания подсказок.
        /// </summary>
        /// <param name="coroutineRunner">Запускатель корутин.</param>
        /// <param name="showHintTimeoutSeconds">Интервал в секундах до появления подсказок.</param>
        /// <param name="showHintIntervalSeconds">
        /// Интервал в секундах между появлением одной подсказки и исчезаением другой.</param>
        /// <param name="version">Версия.</param>
        void ShowLoading(
            [NotNull] ICoroutineRunner coroutineRunner,
            int showHintTimeoutSeconds,
            int showHintIntervalSeconds,
            string version);

        /// <summary>
        /// Скрывает вью лоадинга.
        /// </summary>
        void HideLoading();
    }
}
