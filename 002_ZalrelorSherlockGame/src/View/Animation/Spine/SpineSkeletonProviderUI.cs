using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View.Iso;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Skeleton provider for ui: one SkeletonGraphic whose data asset is switched to the asset
    /// that holds the requested animation. Ui skeletons have no directions and no variants.
    /// </summary>
    public class SpineSkeletonProviderUI : SpineSkeletonProviderBase
    {
        [SerializeField]
        protected SkeletonGraphic _skeletonGraphic;

        private static readonly IsoDirection[] _supportedDirections = { IsoDirection.None };

        public override string[] GetAnimationNames(string skeletonVariant, IsoDirection isoDirection)
        {
            var names = new List<string>();
            var dataList = skeletonDataList;

            if (dataList != null)
            {
                for (int i = 0, n = dataList.Count; i < n; ++i)
                {
                    dataList[i]?.FillWithAnimationUids(names);
                }
            }

            for (int i = 0, n = names.Count; i < n; ++i)
            {
                names[i] = IsoViewStateNameGenerator.GetStateName(names[i]);
            }

            return names.ToArray();
        }

        public override string[] GetSkeletonVariants(IsoDirection isoDirection)
        {
            return Array.Empty<string>();
        }

        public override IsoDirection[] GetSupportedDirections(string skeletonVariant = null)
        {
            return (IsoDirection[]) _supportedDirections.Clone();
        }

        public override string ToString()
        {
            return "SpineSkeletonProviderUI{name=" + name + "}";
        }

        protected override ISpineSkeletonAnimationWrapper GetSpineSkeletonAnimation()
        {
            return _skeletonGraphic != null ? new SpineSkeletonAnimationWrapper(_skeletonGraphic) : null;
        }

        /// <summary>
        /// The first asset that has the animation; the direction and variant are not part of ui
        /// asset names.
        /// </summary>
        protected override ISkeletonDataAsset HasSkeletonWithAnimation(IsoDirection direction, string animationName,
            string skeletonVariant)
        {
            var fullName = GetFullAnimationName(animationName, direction);
            var dataList = skeletonDataList;

            if (dataList != null)
            {
                for (int i = 0, n = dataList.Count; i < n; ++i)
                {
                    var skeletonData = dataList[i];
                    if (skeletonData != null && skeletonData.HasAnimationWithUid(fullName))
                    {
                        return skeletonData;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The graphic stays the same component; only its data asset is replaced.
        /// </summary>
        protected override void SetCurrentSkeleton(ISkeletonDataAsset skeletonDataAsset)
        {
            GetSpineSkeletonAnimation()?.ReplaceSkeletonAsset(skeletonDataAsset);
        }

        protected override void DoManagedDispose()
        {
            _skeletonGraphic = null;
        }
    }

    [Serializable]
    public class SpineSkeletonProviderUIField : Zalrelor.Sherlock.Game.Component.SerializableField<SpineSkeletonProviderUI, ISpineSkeletonProvider>
    {
    }
}
