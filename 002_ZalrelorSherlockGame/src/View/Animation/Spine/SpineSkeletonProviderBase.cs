/*
 * Hands out Spine skeleton animations by animation name, isometric direction and skeleton variant.
 * Serialized SkeletonDataAsset entries are wrapped lazily into a list, which derived classes
 * search through the abstract HasSkeletonWithAnimation lookup; callers may also replace that list.
 * GetSkeletonAnimation first tries the animation already loaded and otherwise asks the derived
 * class for an asset. It then either swaps the Spine component and wraps the new one, or loads the
 * asset into the existing component. A component factory, created on demand unless one is
 * injected, builds components and wrappers and is disposed with the object.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// ExecuteInEditMode makes Unity call Start in the editor too, so the missing-animation error
    /// can also appear outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public abstract class SpineSkeletonProviderBase : DisposableEntityBehaviour, ISpineSkeletonProvider
    {
        [SerializeField]
        protected SkeletonDataAsset[] _skeletons;

        /// <summary>
        /// When set, a newly needed asset is loaded into the existing Spine component instead of
        /// replacing the component and creating a new wrapper.
        /// </summary>
        [SerializeField]
        private bool _reuseMainAnimation;
        
        [DisposeMode(DisposeModeType.Required)]
        private ISpineAnimationComponentFactory _componentFactory;

        public bool reuseMainAnimation { get { return _reuseMainAnimation; } }

        /// <summary>
        /// Null until the first read or SetSkeletonDataList. Once built, later changes to
        /// _skeletons are not picked up until WillDispose clears it.
        /// </summary>
        private List<ISkeletonDataAsset> _skeletonDataList;
        
        [CanBeNull]
        protected IReadOnlyList<ISkeletonDataAsset> skeletonDataList
        {
            get
            {
                // A null serialized slot stays a null entry, so indexes match _skeletons and
                // readers must skip nulls. When _skeletons is null, the property stays null.
                if (_skeletonDataList == null && _skeletons != null)
                {
                    int count = _skeletons.Length;
                    _skeletonDataList = new List<ISkeletonDataAsset>();
                    
                    for (int i = 0; i < count; ++i)
                    {
                        SkeletonDataAsset item = _skeletons[i];
                        _skeletonDataList.Add(item != null ? new SpineSkeletonDataAsset(item) : null);
                    }
                }
                
                return _skeletonDataList;
            }
        }

        /// <summary>
        /// Replaces the contents in place rather than the list object. Called before the first
        /// read, it also keeps the getter from building the list from _skeletons. A null value
        /// makes AddRange throw ArgumentNullException.
        /// </summary>
        public virtual void SetSkeletonDataList(IReadOnlyList<ISkeletonDataAsset> value)
        {
            if (_skeletonDataList == null)
            {
                _skeletonDataList = new List<ISkeletonDataAsset>();
            }
            
            _skeletonDataList.Clear();
            _skeletonDataList.AddRange(value);
        }

        private ISpineSkeletonAnimation _spineSkeletonAnimation;
        
        /// <summary>
        /// An animation set here is returned by GetCurrentSkeletonAnimation without a new one being
        /// created, and it also satisfies the check in Start.
        /// </summary>
        public void SetSpineSkeletonAnimation(ISpineSkeletonAnimation value)
        {
            _spineSkeletonAnimation = value;
        }
        
        public void SetComponentFactory(ISpineAnimationComponentFactory componentFactory)
        {
            _componentFactory = componentFactory;
        }
        
        public abstract string[] GetAnimationNames(string skeletonVariant, IsoDirection isoDirection);

        public abstract string[] GetSkeletonVariants(IsoDirection isoDirection);

        /// <summary>
        /// Public form that rejects an empty name and then reports whether the derived lookup,
        /// which takes direction first, finds any asset.
        /// </summary>
        public bool HasSkeletonWithAnimation(string animationName, IsoDirection direction,
            string skeletonVariant = null)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentNullOrEmptyException(nameof(animationName), animationName);
            }

            return HasSkeletonWithAnimation(direction, animationName, skeletonVariant) != null;
        }

        /// <summary>
        /// A wrapper is created through the factory only when none is cached and the derived class
        /// exposes a Spine component; otherwise the cached value, possibly null, is returned.
        /// </summary>
        public ISpineSkeletonAnimation GetCurrentSkeletonAnimation()
        {
            var skeletonAnimation = GetSpineSkeletonAnimation();
            if (_spineSkeletonAnimation == null && skeletonAnimation?.skeletonAnimation != null)
            {
                _spineSkeletonAnimation = GetComponentFactory().CreateSpineSkeletonAnimation(GetSpineSkeletonAnimation());
            }
            
            return _spineSkeletonAnimation;
        }

        /// <summary>
        /// A reflected direction builds its uid from the direction it mirrors, so one asset serves
        /// both sides. If the current animation already lists the uid, no asset switch happens.
        /// Otherwise the derived lookup picks an asset, and null is returned when none holds the
        /// animation.
        /// </summary>
        public ISpineSkeletonAnimation GetSkeletonAnimation(string animationName, IsoDirection direction,
            string skeletonVariant = null)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentNullOrEmptyException(nameof(animationName), animationName);
            }

            var animationDirection = direction.IsReflection()
                ? direction.GetReflectedDirection()
                : direction;
            var fullName = IsoViewStateNameGenerator.GetUid(animationName, animationDirection);

            var currentSkeleton = GetCurrentSkeletonAnimation();
            var animations = currentSkeleton?.GetAnimations();
            if (animations != null && Array.IndexOf(animations, fullName) != -1)
            {
                return currentSkeleton;
            }

            var skeletonDataAsset = HasSkeletonWithAnimation(direction, animationName, skeletonVariant);

            if (skeletonDataAsset != null)
            {
                var componentFactory = GetComponentFactory();
                // Replacing the component makes the cached wrapper stale, so a new one is created
                // around the new component. In reuse mode, the existing component takes the new
                // asset and the cached wrapper is kept.
                if (!_reuseMainAnimation)
                {
                    SetCurrentSkeleton(skeletonDataAsset);
                    _spineSkeletonAnimation = componentFactory.CreateSpineSkeletonAnimation(GetSpineSkeletonAnimation());
                }
                else
                {
                    GetSpineSkeletonAnimation().ReplaceSkeletonAsset(skeletonDataAsset);
                }
                
                return _spineSkeletonAnimation;
            }

            return null;
        }

        /// <summary>
        /// Throws InvalidOperationException when no asset holds the animation or its skeleton data
        /// comes back null. The duration is read from the direction-specific uid, not the plain
        /// name.
        /// </summary>
        public float GetAnimationDuration(string animationName, IsoDirection direction, string skeletonVariant)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentNullOrEmptyException(nameof(animationName), animationName);
            }
            
            float duration;
            var skeletonDataAsset = HasSkeletonWithAnimation(direction, animationName, skeletonVariant);

            if (skeletonDataAsset != null)
            {
                var fullName = GetFullAnimationName(animationName, direction);
                var skeletonData = skeletonDataAsset.GetData().GetSkeletonData(false);

                if (skeletonData != null)
                {
                    duration = skeletonData.FindAnimation(fullName).Duration;
                }
                else
                {
                    throw new InvalidOperationException($"Can't get duration: skeleton data for animation <{animationName}> is null. " +
                        $"Direction: {direction}, skeletonVariant: {skeletonVariant ?? "null"}");
                }
            }
            else
            {
                throw new InvalidOperationException($"Can't get duration: skeleton for animation <{animationName}> not found. " +
                    $"Direction: {direction}, skeletonVariant: {skeletonVariant ?? "null"}");
            }

            return duration;
        }

        /// <summary>
        /// Collects the uids of the assets in list order into a fresh array, which callers may
        /// keep.
        /// </summary>
        public string[] GetAnimationUids()
        {
            var list = new List<string>();
            var dataList = skeletonDataList;
            
            if (dataList != null)
            {
                var n = dataList.Count;
                
                for (var i = 0; i < n; ++i)
                {
                    // An empty slot is null here and is skipped, like the other loops that skip
                    // nulls.
                    dataList[i]?.FillWithAnimationUids(list);
                }
            }
            
            return list.ToArray();
        }

        public abstract IsoDirection[] GetSupportedDirections(string skeletonVariant = null);

        protected abstract ISpineSkeletonAnimationWrapper GetSpineSkeletonAnimation();

        [CanBeNull]
        protected abstract ISkeletonDataAsset HasSkeletonWithAnimation(IsoDirection direction, string animationName,
            string skeletonVariant);

        protected abstract void SetCurrentSkeleton(ISkeletonDataAsset skeletonDataAsset);
        
        /// <summary>
        /// Only logs, and does not throw, when there is neither a Spine component nor an animation
        /// given through SetSpineSkeletonAnimation.
        /// </summary>
        protected virtual void Start()
        {
            if (GetSpineSkeletonAnimation()?.skeletonAnimation == null && _spineSkeletonAnimation == null)
            {
                ULog.Error(name + " skeleton animation is not set!");
            }
        }

        /// <summary>
        /// Maps a reflected direction to its mirror the same way GetSkeletonAnimation does, so
        /// lookups and duration queries agree on the uid.
        /// </summary>
        protected string GetFullAnimationName(
            [NotNull] [NotEmpty] string animationName, IsoDirection direction)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentNullOrEmptyException(nameof(animationName), animationName);
            }
            
            var animationDirection = direction.IsReflection()
                ? direction.GetReflectedDirection()
                : direction;
            return IsoViewStateNameGenerator.GetUid(animationName, animationDirection);
        }

        /// <summary>
        /// A factory injected through SetComponentFactory takes precedence. Otherwise a
        /// SpineAnimationComponentFactory is created on first use and kept until WillDispose.
        /// </summary>
        [NotNull]
        protected ISpineAnimationComponentFactory GetComponentFactory()
        {
            return _componentFactory ?? (_componentFactory = new SpineAnimationComponentFactory());
        }
        
        /// <summary>
        /// Calls to this method are dropped when the DEBUG symbol is not defined, so their
        /// arguments are not evaluated in such builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected void Trace(string message)
        {
        }

        /// <summary>
        /// Disposes the factory even when it was injected. It also clears the cached list and
        /// wrapper, so the getter rebuilds the list from _skeletons if the object is used again.
        /// </summary>
        protected override void WillDispose()
        {
            base.WillDispose();
            
            _componentFactory?.Dispose();
            _componentFactory = null;
            _skeletonDataList = null;
            _spineSkeletonAnimation = null;
        }
    }
}
