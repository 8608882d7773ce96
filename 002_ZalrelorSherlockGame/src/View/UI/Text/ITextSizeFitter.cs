using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Обеспечивает динамическую настройку размера шрифта в зависимости от ограничений Transform.
    /// </summary>
    public interface ITextSizeFitter : IDisposable
    {
        /// <summary>
        /// Стандартный размер текста
        /// </summary>
        int defaultSize { get; set; }

        /// <summary>
        /// Sets the table that maps a line count to a font size; the list must not be null.
        /// </summary>
        void SetList([NotNull] List<TextSizeSetup> setupList);
    }
}
