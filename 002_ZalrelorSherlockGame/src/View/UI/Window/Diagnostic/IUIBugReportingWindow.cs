/*
 * Bug-report window contract that exposes its description input, email input and send button so
 * outside code can wire them up.
 */
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Input;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic
{
    /// <summary>
    /// Интерфейс окна отправки отчёта об ошибке.
    /// </summary>
    public interface IUIBugReportingWindow : IUIWindow<object>
    {
        /// <summary>
        /// This and the next two members are marked CanBeNull, so check each before use.
        /// </summary>
        [CanBeNull]
        IUITextInput descriptionInput { get; }

        [CanBeNull]
        IUITextInput emailInput { get; }

        [CanBeNull]
        IUIButton sendTrigger { get; }
    }
}
