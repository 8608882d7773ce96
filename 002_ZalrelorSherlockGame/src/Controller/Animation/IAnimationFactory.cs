/*
 * Adds concrete builders to the base animation factory. They move a position object between two
 * points, fade an alpha object between two alpha values over a time in seconds, and wrap a DOTween
 * tween.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using DG.Tweening;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public interface IAnimationFactory : IBaseAnimationFactory, IFactory
    {
        [NotNull]
        IAnimation CreateMove([NotNull] IPositionObject animatedObject, Vector3 fromPosition, Vector3 toPosition, float timeSeconds);

        [NotNull]
        IAnimation CreateFade([NotNull] IAlphaObject animatedObject, float fromAlpha, float toAlpha, float timeSeconds);

        /// <summary>
        /// The inherited CreateTweenAnimation also takes an UpdateType defaulting to Normal. A call
        /// through this interface with only a tween resolves to this one-parameter overload,
        /// because C# prefers the method declared in the more derived interface.
        /// </summary>
        [NotNull]
        IAnimation CreateTweenAnimation(Tween tween);
    }
}
