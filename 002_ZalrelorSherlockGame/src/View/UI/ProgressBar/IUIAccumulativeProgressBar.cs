using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// Прогресс бар, наполняющийся прогрессом накапливаемым автоматически.
    /// </summary>
    public interface IUIAccumulativeProgressBar : IUIProgress
    {
        /// <summary>
        /// Установка иконки.
        /// </summary>
        /// <param name="sprite">Спрайт.</param>
        void SetIcon([CanBeNull] ISprite sprite);
        
        /// <summary>
        /// Установка ресурса иконки.
        /// </summary>
        /// <param name="resource">Ресурс.</param>
        void SetIcon([CanBeNull] IResource<ISprite> resource);
    }
}
