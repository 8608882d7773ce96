namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Группа переключателей, из которых включен только один.
    /// </summary>
    public interface IToggleGroupBehaviour : IBehaviour
    {
    }
}
