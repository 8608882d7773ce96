/*
 * View for UI components that adds only a ToString including the object name.
 */
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public class UIComponentView : View, IUIComponentView
    {
        public override string ToString()
        {
            return "UIComponentView{name=" + this.name + "}";
        }
    }
}
