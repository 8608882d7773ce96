/*
 * Name-entry window contract: it exposes a text input and an OK button, and Setup binds a player
 * along with a cancellable flag.
 */
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Input;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Input
{
    /// <summary>
    /// Интерфейс окна ввода имени пользователя.
    /// </summary>
    public interface IUIInputNameWindow : IUIWindow<object>
    {
        IUITextInput nameInput { get; set; }
        IUIButton okButton { get; set; }
        void Setup(IPlayer player, bool isCancellable);
    }
}
