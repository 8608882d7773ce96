namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    /// <summary>
    /// Иконка одного набора ходов.
    /// </summary>
    public interface IMovesKitProductIconView : IDataRenderer<AddMovesKitIcon>
    {
    }
}
