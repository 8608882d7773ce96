using UnityEngine.EventSystems;

namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
    /// <summary>
    /// Область ui, нажатие на которую выполняет триггер.
    /// </summary>
    public interface IClickableArea : ITrigger, IPointerClickHandler
    {
    }
}
