/*
 * Mission progress bar: Setup binds a mission and exposes a label plus completed and total counts.
 */
using Zalrelor.Sherlock.Game.Model.Investigation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Интерфейс компонента системы.
    /// </summary>
    public interface IUIMissionProgressBar : IUIComponent
    {
        [NotNull]
        string label { get; }
        /// <summary>
        /// Both counts are ushort, so they are never negative.
        /// </summary>
        ushort completeCount { get; }
        ushort count { get; }

        void Setup([NotNull] IMission mission);
    }
}
