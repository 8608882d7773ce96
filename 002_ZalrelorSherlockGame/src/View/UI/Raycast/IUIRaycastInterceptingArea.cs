using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Raycast
{
    /// <summary>
    /// Триггер, перехватывающий взаимодействия пользователя прямоугольной областью.
    /// </summary>
    public interface IUIRaycastInterceptingArea : IBehaviour, IClickableArea, ITrigger
    {
        /// <summary>
        /// Коллайдер области, которую нужно перехватить.
        /// </summary>
        ICollider2D targetCollider { get; set; }
    }
}
