using Zalrelor.Sherlock.Game.Model;

namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// Графическое отображение прогресса выполнения в отношении к установленному значению.
    /// </summary>
    public interface IUIProgress : IUIComponent, IProgress
    {
        /// <summary>
        /// Показывает progress bar.
        /// </summary>
        void Show();
        
        /// <summary>
        /// Прячет progress bar.
        /// </summary>
        void Hide();
    }
}
