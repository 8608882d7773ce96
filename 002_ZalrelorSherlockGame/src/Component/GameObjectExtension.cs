/*
 * Extension helpers on IGameObject for game elements. They fetch a component that must exist, and
 * attach a Spine bone follower so one view tracks a bone of another view's skeleton. A separate
 * helper removes that follower through the object manager. Another looks up which sound effect an
 * animation is coupled to. Each helper checks its arguments first and throws rather than returning
 * a partial result, except RemoveBoneFollower, which accepts a null view.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Window;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// Returns the TComponent on the object, throwing InvalidOperationException instead of
        /// returning null when there is none.
        /// </summary>
        public static TComponent RequireComponent<TComponent>([NotNull] this IGameObject gameObject)
            where TComponent : class
        {
            if (gameObject == null)
            {
                throw new ArgumentNullException("gameObject");
            }

            TComponent component = gameObject.GetComponent<TComponent>();

            if (component == null)
            {
                throw new InvalidOperationException(
                    "Required TComponent component not found in " + gameObject
                );
            }

            return component;
        }

        /// <summary>
        /// Adds a SpineBoneFollower to elementView that tracks boneName on animatedView's
        /// SkeletonRenderer. The follower copies local scale but not bone rotation or skeleton
        /// flip.
        /// </summary>
        public static void FollowBone(
            [NotNull] this IGameObject elementView,
            [NotNull] IGameObject animatedView,
            [NotNull, NotEmpty] string boneName
        )
        {
            if (elementView == null)
            {
                throw new ArgumentNullException("elementView");
            }

            if (animatedView == null)
            {
                throw new ArgumentNullException("animatedView");
            }

            if (string.IsNullOrEmpty(boneName))
            {
                throw new ArgumentNullOrEmptyException("boneName", boneName);
            }

            var boneFollower = elementView.AddComponent<SpineBoneFollower>();
            // The alpha sources come from elementView itself, while the followed skeleton comes
            // from animatedView.
            boneFollower.alphaSkeletonRenderer = elementView.GetComponent<Spine.Unity.SkeletonRenderer>();
            boneFollower.skeletonRenderer = animatedView.GetComponent<Spine.Unity.SkeletonRenderer>();
            boneFollower.alphaRenderer = elementView.GetComponent<UnityEngine.SpriteRenderer>();
            boneFollower.boneName = boneName;
            boneFollower.followLocalScale = true;
            boneFollower.followBoneRotation = false;
            boneFollower.followSkeletonFlip = false;
        }

        /// <summary>
        /// Destroys the first SpineBoneFollower found on elementView via objectManager. A null
        /// view, or one without a follower, is left as is.
        /// </summary>
        public static void RemoveBoneFollower(
            [CanBeNull] this IGameObject elementView,
            [NotNull] IObjectManager objectManager)
        {
            if (objectManager == null)
            {
                throw new ArgumentNullException("objectManager");
            }

            var boneFollower = elementView?.GetComponent<SpineBoneFollower>();
            if (boneFollower != null)
            {
                objectManager.Destroy(boneFollower);
            }
        }

        public static SoundEffect GetCorrespondingSoundEffect(
            [CanBeNull] this IGameObject view,
            AnimationId animation, out SoundEffectParams soundEffectParams
        )
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // Rejects undefined values, such as an arbitrary int cast to AnimationId, as well as
            // None.
            if (!Enum.IsDefined(typeof(AnimationId), animation) || animation == AnimationId.None)
            {
                throw new InvalidEnumArgumentException(
                    "animation", (int)animation, typeof(AnimationId)
                );
            }


            // Assigned before the search so the out parameter holds a default when no coupling
            // matches.
            soundEffectParams = default(SoundEffectParams);
            var couplings = view.GetComponents<IAnimationToSoundEffectCoupling>();

            // Returns the first coupling whose animationId matches, along with its params. Later
            // couplings for the same animation are ignored, and when none matches the result is
            // SoundEffect.None.
            for (int i = 0, n = couplings.Length; i < n; i++)
            {
                var coupling = couplings[i];
                if (coupling.animationId == animation)
                {
                    soundEffectParams = coupling.soundEffectParams;
                    return coupling.soundEffect;
                }
            }

            return SoundEffect.None;
        }
    }
}
