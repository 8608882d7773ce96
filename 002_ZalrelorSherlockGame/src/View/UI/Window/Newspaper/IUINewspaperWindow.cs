/*
 * Newspaper window contract whose single operation, Setup, binds a newspaper marked NotNull.
 */
using Zalrelor.Sherlock.Game.Model.Newspaper;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Newspaper
{
    /// <summary>
    /// Интерфейс окна газеты.
    /// </summary>
    public interface IUINewspaperWindow : IUIWindow<object>
    {
        void Setup([NotNull] INewspaper newspaper);
    }
}
