/*
 * Plays element fall animations through one TaskHolder and can stagger delayed falls within the
 * same column. Each column index keeps the last delay tween. A new delayed fall in a column whose
 * tween is still playing waits for that tween's remaining time, and a fresh tween of remaining
 * time plus 0.18 s replaces the old one. When a delay tween completes, every entry whose tween has
 * stopped playing is reset to null. Dispose releases the task holder and drops the factory
 * reference.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall
{
    using Tween = DG.Tweening.Tween;

    public class FallAnimationStack : IFallAnimationStack
    {
        private const float DELAY_BETWEEN_ANIMATION_SECONDS = 0.18f;
        private TaskHolder _holder;

        /// <summary>
        /// Indexed by column number; the list grows on demand, padded with nulls.
        /// </summary>
        private List<Tween> _animationList;

        private IGameplayAnimationFactory _animationFactory;

        public FallAnimationStack([NotNull] IGameplayAnimationFactory animationFactory)
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));

            this._animationFactory = animationFactory;
            this._holder = new TaskHolder();
            this._animationList = new List<Tween>();
        }

        public void AddFallAnimation(
            int column
            , IGameObject elementView
            , FallingPathNode[] animationPath
            , bool isAdded
            , bool withDelay
            , TaskDidExecuteCallback<ITask<object>, object> onComplete
        )
        {
            if (elementView == null) throw new ArgumentNullException(nameof(elementView));
            if (animationPath == null) throw new ArgumentNullException(nameof(animationPath));

            // The immediate path starts the fall with zero delay and leaves the column's tween
            // untouched.
            if (!withDelay)
            {
                this._holder.Execute(
                    this._animationFactory.CreateElementFall(elementView, animationPath, isAdded, 0f),
                    onComplete
                );
            }
            else
            {
                var animationDelay = 0f;
                var animationList = this._animationList;

                // A column beyond the list's length is treated as having no earlier tween.
                var tween = animationList.Count > column ? animationList[column] : null;
                if (tween != null && tween.IsPlaying())
                {
                    // Example: a 0.5 s tween with 0.2 s elapsed gives a delay of 0.3 s, and the
                    // new gap tween lasts 0.3 + 0.18 = 0.48 s. Kill(false) stops the old tween
                    // without completing it, so its callback does not run.
                    animationDelay = tween.Duration() - tween.Elapsed();
                    tween.Kill(false);
                }

                var anim = this._animationFactory.CreateElementFall(elementView, animationPath, isAdded, animationDelay);
                tween = this._animationFactory.CreateDelay(animationDelay + DELAY_BETWEEN_ANIMATION_SECONDS, this.OnDelayTweenCompleted);

                while (animationList.Count <= column) animationList.Add(null);
                this._animationList[column] = tween;
                tween.Play();

                this._holder.Execute(
                    anim,
                    onComplete
                );
            }
        }

        /// <summary>
        /// Sweeps all columns, not only the one whose tween finished, clearing stopped tweens so
        /// later falls there start without delay.
        /// </summary>
        private void OnDelayTweenCompleted()
        {
            var animationList = this._animationList;

            var count = animationList.Count;
            for (int i = 0; i < count; i++)
            {
                var tween = animationList[i];
                if (tween != null && !tween.IsPlaying())
                {
                    animationList[i] = null;
                }
            }
        }

        public void Dispose()
        {
            this._holder?.Dispose();
            this._holder = null;
            this._animationFactory = null;
        }
    }
}
