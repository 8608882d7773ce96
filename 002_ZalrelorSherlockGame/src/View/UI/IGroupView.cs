namespace Zalrelor.Sherlock.Game.View.UI
{
    /// <summary>
    /// Представление, объединяющее группу ui элементов.
    /// </summary>
    public interface IGroupView : IUIComponentView
    {
    }
}
