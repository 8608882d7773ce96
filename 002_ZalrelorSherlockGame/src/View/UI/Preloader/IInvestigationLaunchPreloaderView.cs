using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Comics;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// View экрана загрузки расследования.
    /// </summary>
    public interface IInvestigationLaunchPreloaderView : IInvestigationPreloaderView
    {
        /// <summary>
        /// Comics may be null; isLoading sets the starting state, which maps to
        /// InvestigationLaunchPreloaderState.
        /// </summary>
        void Setup(
            [CanBeNull] IComics comics,
            ICoroutineRunner coroutineRunner,
            bool isLoading);
    }

    /// <summary>
    /// Состояние экрана загрузки расследования.
    /// </summary>
    [Flags]
    public enum InvestigationLaunchPreloaderState
    {
        /// <summary>
        /// No bit is set; the other members are single bits 1, 2 and 4.
        /// </summary>
        None = 0,

        /// <summary>
        /// Идет загрузка.
        /// </summary>
        Loading = 1 << 0,

        /// <summary>
        /// Загружено, комикс не прочитан.
        /// </summary>
        LoadedNotReadComics = 1 << 1,

        /// <summary>
        /// Загружено, комикс прочитан.
        /// </summary>
        LoadedAndReadComics = 1 << 2,
    }
}
