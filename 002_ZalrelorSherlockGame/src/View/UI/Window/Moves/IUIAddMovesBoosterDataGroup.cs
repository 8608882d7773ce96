using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    /// <summary>
    /// Наборы ходов в окне покупки ходов.
    /// </summary>
    public interface IUIAddMovesBoosterDataGroup : IDataGroup<AddMovesKitIcon>
    {
    }
}
