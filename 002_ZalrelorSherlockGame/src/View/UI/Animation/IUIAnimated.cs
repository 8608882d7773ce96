using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    /// <summary>
    /// Анимированный ui компонент; сообщает о событиях своих анимаций.
    /// </summary>
    public interface IUIAnimated : IDisposableUIComponent, IAnimated, IAnimationEventDispatcher,
        ISpineEventDispatcher, IAlphaObject
    {
        Transform transform { get; }
    }
}
