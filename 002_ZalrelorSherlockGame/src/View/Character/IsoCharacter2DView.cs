/*
 * Iso character view animated by a Spine animator, extending the shared character view with a skin
 * variant. Setting the variant resizes the iso container from a per-skin size table and pushes the
 * variant to the animator. The variant comes from animation setup, is cleared on animation reset,
 * and is written to and read back from save data. Every direction sent to the animator is first
 * mapped to the nearest direction the current skeleton variant supports. The animator is located
 * lazily and only while the object is self-active, so most members tolerate it being absent.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
    /// <summary>
    /// Iso Character with Spine.
    /// </summary>
    [RequireComponent(typeof(SpineAnimator))]
    public class IsoCharacter2DView : IsoCharacterView<IsoCharacter2DViewSaveData>, IIsoCharacter2DView
    {
        public static readonly Vector3 defaultSize = new Vector3(1, 1, 2.5f);

        [SerializeField]
        private SpineAnimatorField _spineAnimator;

        /// <summary>Size of box for each spine skin.</summary>
        [SerializeField]
        private Dictionary<string, Vector3> _isoSizeBySkin;

        /// <summary>
        /// SpineAnimator. Lazy initialization.
        /// </summary>
        [CanBeNull]
        public ISpineAnimator spineAnimator
        {
            // Returns the cached animator when there is one; otherwise it initialises the field
            // only while self-active. An inactive, not-yet-initialised view therefore yields null,
            // which is why every caller checks for it.
            get
            {
                var animator = _spineAnimator?.value;
                if (animator == null && isSelfActive)
                    animator = AutoSetField(InitField(ref _spineAnimator));

                return animator;
            }
        }

        private string _variantName;
        public string variantName
        {
            get => _variantName;
            // The value is always stored, but the size and the skin are applied only when the
            // animator exists, and the size additionally needs a container and a size table.
            // SetupSpineAnimator re-applies the stored variant later.
            private set
            {
                _variantName = value;

                var currentSpineAnimator = spineAnimator;
                if (currentSpineAnimator != null)
                {
                    if (container != null && _isoSizeBySkin != null)
                    {
                        Vector3 resultSize;
                        var skinName = string.Empty;
                        // Size lookup falls back to the empty-string entry. Example: with entries
                        // for "" and "coat", variant "coat" uses the "coat" size, while "hat" or
                        // null uses the "" size. With no "" entry and an unknown variant, the
                        // container keeps its current size.
                        if (_variantName != null && _isoSizeBySkin.ContainsKey(_variantName))
                        {
                            skinName = _variantName;
                        }

                        if (_isoSizeBySkin.TryGetValue(skinName, out resultSize))
                        {
                            container.size = resultSize;
                        }
                    }

                    currentSpineAnimator.skeletonVariant = _variantName;
                }
            }
        }

        /// <inheritdoc />
        public override bool isChanged => base.isChanged
                                          || variantName != _savedData.variant;

        /// <inheritdoc />
        public override IsoDirection isoDirection
        {
            // The base keeps the requested direction as is, while the animator receives a possibly
            // substituted one that the skeleton actually supports.
            set
            {
                base.isoDirection = value;

                var currentSpineAnimator = spineAnimator;
                if (currentSpineAnimator != null)
                {
                    currentSpineAnimator.isoDirection = GetAnimatorDirection();
                }
            }
        }

        /// <summary>
        /// Set iso size for the specified skin.
        /// </summary>
        /// <param name="skin">Skin name</param>
        /// <param name="size">Iso size for the skin</param>
        public void SetIsoSizeForSkin([CanBeNull] string skin, Vector3 size)
        {
            // A null skin is stored under the empty-string key, which is the fallback entry used
            // by the variantName setter.
            if (_isoSizeBySkin == null)
                _isoSizeBySkin = new Dictionary<string, Vector3>();
            
            _isoSizeBySkin[skin ?? string.Empty] = size;
        }
        
        /// <inheritdoc />
        protected override IAnimator GetAnimator()
        {
            return spineAnimator;
        }

        /// <inheritdoc />
        protected override string SetupAnimation(
            [CanBeNull] IEntityAnimation entityAnimation,
            [CanBeNull] string           defaultAnimationUid)
        {
            // The variant changes only when the animation carries a non-null variant; an animation
            // without one keeps the current skin.
            var animationUid = base.SetupAnimation(entityAnimation, defaultAnimationUid);

            if (entityAnimation != null && entityAnimation.variant != null)
                variantName = entityAnimation.variant;

            return animationUid;
        }

        protected override void AnimationDidReset()
        {
            base.AnimationDidReset();
            // Clearing the variant also makes the container take the fallback "" size if one is
            // stored.
            variantName = null;
        }

        /// <inheritdoc />
        protected override IsoCharacter2DViewSaveData SetupData(IsoCharacter2DViewSaveData data)
        {
            // The current variant is written before the base fills in the rest of the save data.
            data.variant = variantName;

            return base.SetupData(data);
        }

        /// <inheritdoc />
        protected override void RestoreAnimation(IsoCharacter2DViewSaveData data)
        {
            // The variant is restored before the base restarts the loop animation, so the saved
            // skin is in place when the animation starts.
            variantName = data.variant;
            base.RestoreAnimation(data);
        }

        /// <inheritdoc />
        protected override void ActiveDidChange()
        {
            base.ActiveDidChange();

            // Passing true makes this a no-op when the view has just become inactive.
            SetupSpineAnimator(true);
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _spineAnimator?.Dispose();
            _spineAnimator = null;

            _isoSizeBySkin?.Clear();
            _isoSizeBySkin = null;

            _variantName = null;
            
            base.DoManagedDispose();
        }

        /// <summary>
        /// Returns None when there is no skeleton provider or no supported direction is found.
        /// Otherwise it searches outward from the requested direction, one step each way per round,
        /// checking the GetNext(…, true) neighbour before the GetNext(…, false) one. Example: if D
        /// is unsupported, the order is next(D), prev(D), next(next(D)), prev(prev(D)) and so on.
        /// The loop stops once the two sweeps meet.
        /// </summary>
        private IsoDirection GetAnimatorDirection()
        {
            var currentSkeletonProvider = spineAnimator?.skeletonProvider;
            if (currentSkeletonProvider == null) return IsoDirection.None;

            var direction           = isoDirection;
            var supportedDirections = currentSkeletonProvider.GetSupportedDirections(_variantName);

            if (supportedDirections.Contains(direction))
                return direction;

            var iterationDirection = direction;
            var nextDirection      = direction;

            do
            {
                nextDirection = IsoDirectionUtil.GetNext(nextDirection, true);
                if (nextDirection != iterationDirection)
                {
                    if (supportedDirections.Contains(nextDirection))
                        return nextDirection;

                    iterationDirection = IsoDirectionUtil.GetNext(iterationDirection, false);
                    if (supportedDirections.Contains(iterationDirection))
                        return iterationDirection;
                }
            }
            while (nextDirection != iterationDirection);

            return IsoDirection.None;
        }

        private void Start()
        {
            SetupSpineAnimator();
        }

        /// <summary>
        /// Re-applies the stored variant and a supported direction to the animator, covering values
        /// set while it was unavailable.
        /// </summary>
        private void SetupSpineAnimator(bool onlyIfActive = true)
        {
            if (onlyIfActive && !isSelfActive)
                return;

            var currentSpineAnimator = spineAnimator;
            if (currentSpineAnimator != null)
            {
                currentSpineAnimator.skeletonVariant = _variantName;
                currentSpineAnimator.isoDirection    = GetAnimatorDirection();
            }
            else
            {
                ULog.Warn(this + ": " + nameof(spineAnimator) + " is null on " + nameof(Start));
            }
        }
    }
}
