using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.UI.Component;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimeLabel
{
    /// <summary>
    /// UI-элемент для отображения времени на локации.
    /// </summary>
    public interface IUILocationTimeLabel : IUIInfoOverLocation
    {
        /// <summary>
        /// Location whose time this label shows.
        /// </summary>
        ILocationInfo source { get; set; }
    }
}
