using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Component
{
  /// <summary>
	/// Вид для панели отображения иконки и колличества некоторого свойства.
	/// </summary>
	public interface IPropertyIconPanel : IUIComponent
  {
    /// <summary>
    /// Trigger raised to add more of the property.
    /// </summary>
    ITrigger addTrigger { get; }

    [NotNull]
    string text { get; set; }
    /// <summary>
    /// Counter shown next to the icon.
    /// </summary>
    IInfinityCounter iconCounter { get; }
  }
}
