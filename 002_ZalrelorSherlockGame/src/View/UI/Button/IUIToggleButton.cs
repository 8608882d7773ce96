/*
 * Joins the toggle and button contracts and adds an auto-switch flag.
 */
using Zalrelor.Sherlock.Game.View.UI.Control;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
  /// <summary>
  /// Кнопка-переключатель
  /// </summary>
  public interface IUIToggleButton : IUIToggle, IUIButton
  {
    bool isAutoSwitch { get; set; }
  }
}
