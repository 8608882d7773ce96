/*
 * Swaps which Spine skeleton animation is shown under a game object, and wraps Spine animations
 * for the game's animation layer. ReplaceSkeletonAnimation hides the active SkeletonAnimation
 * found in the hierarchy. It then reuses a child built from the requested data asset, active or
 * not, or creates a new child object for that asset. Either way, the chosen animation is handed to
 * the object's IGameplayAnimatedView when it supports manual updates. One list is reused for every
 * child search and is released on dispose.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <inheritdoc cref="ISpineAnimationComponentFactory"/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class SpineAnimationComponentFactory : Factory, ISpineAnimationComponentFactory
    {
        private List<SkeletonAnimation> _skeletonAnimations;
        /// <summary>
        /// Each read clears and returns the same cached list, so its contents are valid only until
        /// the next read. GetComponentsInChildren fills it, which avoids allocating a list on every
        /// call.
        /// </summary>
        private List<SkeletonAnimation> skeletonAnimations
        {
            get
            {
                if (_skeletonAnimations != null)
                {
                    _skeletonAnimations.Clear();
                }
                else
                {
                    _skeletonAnimations = new List<SkeletonAnimation>();
                }

                return _skeletonAnimations;
            }
        }

        /// <inheritdoc/>
        public SkeletonAnimation ReplaceSkeletonAnimation(GameObject gameObject, SkeletonDataAsset skeletonDataAsset)
        {
            if (gameObject == null)
            {
                throw new ArgumentNullException(nameof(gameObject));
            }

            if (skeletonDataAsset == null)
            {
                throw new ArgumentNullException(nameof(skeletonDataAsset));
            }

            // GetComponentInChildren skips inactive objects, so this finds the animation currently
            // shown. It is hidden first so that only the match ends up visible.
            var current = gameObject.GetComponentInChildren<SkeletonAnimation>();
            if (current != null)
            {
                current.gameObject.SetActive(false);
            }

            var animationsList = this.skeletonAnimations;
            // includeInactive is true so hidden animations, including the one just disabled, can
            // be reused.
            gameObject.GetComponentsInChildren(true, animationsList);

            var listCount = animationsList.Count;
            for (var i = 0; i < listCount; i++)
            {
                var anim = animationsList[i];
                // Matches the data asset by reference, and the first match in hierarchy order
                // wins. If the animation shown before already uses this asset, it is simply
                // re-enabled.
                if (anim != null && anim.skeletonDataAsset == skeletonDataAsset)
                {
                    anim.gameObject.SetActive(true);
                    this.SetManualUpdateAnimation(gameObject, anim);
                    return anim;
                }
            }

            // Example: an asset named Hero_SkeletonData gives a child called Hero. Passing false
            // to SetParent keeps the new object's identity local transform, so it sits at the
            // parent's origin.
            var go = new GameObject(skeletonDataAsset.name.Replace("_SkeletonData", string.Empty));
            go.transform.SetParent(gameObject.transform, false);
            var animation = SkeletonAnimation.AddToGameObject(go, skeletonDataAsset);
            this.SetManualUpdateAnimation(gameObject, animation);

            return animation;
        }

        /// <inheritdoc/>
        public ISpineSkeletonAnimation CreateSpineSkeletonAnimation(ISpineSkeletonAnimationWrapper animation)
        {
            if (animation == null)
            {
                throw new System.ArgumentNullException(nameof(animation));
            }

            return new SpineSkeletonAnimation(
                animation.skeletonAnimation,
                animation.animationStateComponent,
                animation,
                animation.initialFlipX,
                animation.initialFlipY);
        }

        protected override void DoManagedDispose()
        {
            _skeletonAnimations?.Clear();
            _skeletonAnimations = null;
        }

        /// <summary>
        /// Only animations that implement IManualUpdateAnimation are registered. The view is looked
        /// up on gameObject itself, not on its children, and a missing view only logs a warning.
        /// </summary>
        private void SetManualUpdateAnimation(GameObject gameObject, SkeletonAnimation skeletonAnimation)
        {
            if (skeletonAnimation is IManualUpdateAnimation animation)
            {
                var view = gameObject.GetComponent<IGameplayAnimatedView>();
                if (view != null)
                {
                    view.SetManualUpdateAnimation(animation);
                }
                else
                {
                    LogWarn(
                        "Expected gameplay animated view not found: "
                        + gameObject + ", null", nameof(SetManualUpdateAnimation));
                }
            }
        }
    }
}
