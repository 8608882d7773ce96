namespace Zalrelor.Sherlock.Game.View.UI
{
  /// <summary>
  /// Пользовательский интерфейс с указанием порядка.
  /// </summary>
  public interface IOrderedUIComponent : IUIComponent
  {
    /// <summary>
    /// Индекс порядка.
    /// </summary>
    int orderIndex { get; set; }
  }
}
