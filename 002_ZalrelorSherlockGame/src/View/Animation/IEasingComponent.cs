/*
 * Contract for applying this component's easing to a given DOTween tween.
 */
using DG.Tweening;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    public interface IEasingComponent
    {
        void SetEase([NotNull] Tween value);
    }
}
