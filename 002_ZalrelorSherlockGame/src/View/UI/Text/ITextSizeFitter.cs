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

    /// <summary>
    /// One row of the fitter table: text with lineCount lines uses fontSize. Serializable so it can
    /// be set in the Unity inspector.
    /// </summary>
    [Serializable]
    public class TextSizeSetup : ICloneable
    {
        public TextSizeSetup(int lineCount, int fontSize)
        {
            this.lineCount = lineCount;
            this.fontSize = fontSize;
        }

        /// <summary>
        /// Количество строк.
        /// </summary>
        public Int32 lineCount;

        /// <summary>
        /// Размер текста.
        /// </summary>
        public Int32 fontSize;

        /// <summary>
        /// Makes a new instance with the same two values, so edits to the copy leave the original
        /// unchanged.
        /// </summary>
        public object Clone()
        => new TextSizeSetup(lineCount, fontSize);
    }
}
