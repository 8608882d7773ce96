/*
 * Resolves Spine skeleton data assets for an isometric view object by their names. Each name is
 * built from a base name, an optional variant, an optional '_' plus direction key, and then the
 * "_SkeletonData" suffix. The base name comes from the object name in Awake, and ValidateSkeletons
 * may correct it once in Start. GetSkeletonName builds such a name for lookups by direction and
 * variant, and ParseSkeletonName takes one apart again to list variants and animation names. When
 * _treatSkeletonAsContainer is set, the animation lookup ignores names and searches every asset
 * for the animation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public class SpineSkeletonProvider : SpineSkeletonProviderBase
    {
        /// <summary>
        /// When true, an asset is picked only by whether it holds the requested animation. The
        /// name-based direction and variant matching in HasSkeletonWithAnimation, and the base-name
        /// correction in ValidateSkeletons, are then skipped.
        /// </summary>
        [SerializeField]
        private bool _treatSkeletonAsContainer;
        
        /// <summary>
        /// Current Spine component. SetCurrentSkeleton overwrites it with whatever the component
        /// factory returns, and GetSpineSkeletonAnimation builds a new wrapper around it on each
        /// call.
        /// </summary>
        [SerializeField]
        protected SkeletonAnimation _skeletonAnimation;


        /// <summary>
        /// Object name without Unity's "(Clone)" marker. It is the prefix skeleton names are
        /// matched against, and ParseSkeletonName reads the variant from the characters after it.
        /// </summary>
        private string _baseSkeletonName;
        private bool _isSkeletonsValidated;

        /// <summary>
        /// Reused by GetSkeletonVariants and GetAnimationNames to collect results before they
        /// become arrays; set to null on dispose and recreated on next use.
        /// </summary>
        private List<string> _variantsBuffer;
        private List<string> _animationNamesBuffer;

        public const string SKELETON_DATA_SUFFIX_NAME = "_SkeletonData";

        private const char SKELETON_NAME_PARTS_SEPARATOR = '_';

        public override void SetSkeletonDataList(IReadOnlyList<ISkeletonDataAsset> value)
        {
            base.SetSkeletonDataList(value);
        }

        /// <summary>
        /// Collects state names from every asset whose parsed direction and variant both equal the
        /// arguments. A null variant matches only names with nothing between the base name and the
        /// first '_'. Each asset's uids are gathered in tmp and passed through
        /// IsoViewStateNameGenerator.GetStateName before going into the shared buffer.
        /// </summary>
        public override string[] GetAnimationNames(string skeletonVariant, IsoDirection isoDirection)
        {
            var names = _animationNamesBuffer ?? (_animationNamesBuffer = new List<string>());
            var tmp = new List<string>();

            var dataList = skeletonDataList;

            if (dataList != null)
            {
                var n = dataList.Count;

                for (var i = 0; i < n; ++i)
                {
                    var skeletonData = dataList[i];
                    var skeletonName = skeletonData?.name;

                    if (skeletonName != null)
                    {
                        // Первоначально проверяем, что скелет соответствует нужному варианту
                        ParseSkeletonName(skeletonName, out var direction, out var variant);

                        if (direction == isoDirection && skeletonVariant == variant)
                        {
                            skeletonData.FillWithAnimationUids(tmp);

                            for (int j = 0, n2 = tmp.Count; j < n2; j++)
                            {
                                // Удаляем префикс направления из имени анимации
                                names.Add(IsoViewStateNameGenerator.GetStateName(tmp[j]));
                            }

                            // tmp is reused for the next matching asset, so it must be emptied
                            // here or earlier uids would be added again.
                            tmp.Clear();
                        }
                    }
                }
            }

            return names.ToArrayAndClear();
        }

        /// <summary>
        /// Lists the variant part of each asset name whose direction matches. Assets without a
        /// variant are left out, and a variant is listed once for every asset that carries it.
        /// </summary>
        public override string[] GetSkeletonVariants(IsoDirection isoDirection)
        {
            var variants = _variantsBuffer ?? (_variantsBuffer = new List<string>());

            var dataList = skeletonDataList;

            if (dataList != null)
            {
                var n = dataList.Count;

                for (var i = 0; i < n; ++i)
                {
                    var skeletonName = dataList[i]?.name;

                    if (skeletonName != null)
                    {
                        ParseSkeletonName(skeletonName, out var direction, out var skeletonVariant);

                        if (direction == isoDirection && (skeletonVariant != null))
                        {
                            variants.Add(skeletonVariant);
                        }
                    }
                }
            }

            return variants.ToArrayAndClear();
        }

        /// <summary>
        /// Tries every IsoDirection value, None included, and keeps those for which
        /// GetAssetByDirection finds an asset named for that direction and variant. A reflected
        /// direction counts when the asset for the direction it mirrors exists.
        /// </summary>
        public override IsoDirection[] GetSupportedDirections(string skeletonVariant = null)
        {
            var directions = new List<IsoDirection>();
            var directionValues = (IsoDirection[]) Enum.GetValues(typeof(IsoDirection));
            var n = directionValues.Length;

            for (var i = 0; i < n; ++i)
            {
                var direction = directionValues[i];
                if (GetAssetByDirection(direction, skeletonVariant) != null)
                {
                    directions.Add(direction);
                }
            }

            return directions.ToArray();
        }

        public override string ToString()
        {
            return "SpineSkeletonProvider{name=" + name + "}";
        }

        /// <summary>
        /// Runs the base check first, then ValidateSkeletons, which may replace the base name
        /// derived in Awake.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            ValidateSkeletons();
        }

        protected override ISpineSkeletonAnimationWrapper GetSpineSkeletonAnimation()
        {
            return _skeletonAnimation != null ? new SpineSkeletonAnimationWrapper(_skeletonAnimation) : null;
        }

        /// <summary>
        /// In name mode, the asset named for the direction and variant must contain the
        /// direction-specific uid built by GetFullAnimationName. In container mode, the raw
        /// animationName is searched across all assets, and direction and variant play no part.
        /// </summary>
        protected override ISkeletonDataAsset HasSkeletonWithAnimation(IsoDirection direction, string animationName,
            string skeletonVariant)
        {
            if (!_treatSkeletonAsContainer)
            {
                var skeletonData = GetAssetByDirection(direction, skeletonVariant);
                var fullName = GetFullAnimationName(animationName, direction);

                if (skeletonData != null && skeletonData.HasAnimationWithUid(fullName))
                {
                    return skeletonData;
                }
            }
            else
            {
                return GetAssetByAnimationName(animationName);
            }

            return null;
        }

        /// <summary>
        /// Swaps the Spine component on this game object for one built from the asset's data and
        /// keeps the returned component, so the next GetSpineSkeletonAnimation call wraps it.
        /// </summary>
        protected override void SetCurrentSkeleton(ISkeletonDataAsset skeletonDataAsset)
        {
            var componentFactory = GetComponentFactory();
            _skeletonAnimation = componentFactory.ReplaceSkeletonAnimation(gameObject, skeletonDataAsset.GetData());
        }

        /// <summary>
        /// Drops the cached name and buffers; the base class's WillDispose separately releases the
        /// factory and the data list.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _baseSkeletonName = null;
            _variantsBuffer = null;
            _animationNamesBuffer = null;
        }

        /// <summary>
        /// Builds the expected asset name; a reflected direction uses the key of the direction it
        /// mirrors, so both sides share one asset. With base "Hero", variant "Red" and a direction
        /// whose key is "NE", the result is "HeroRed_NE_SkeletonData". With IsoDirection.None, the
        /// '_' and key are left out, giving "HeroRed_SkeletonData".
        /// </summary>
        private string GetSkeletonName(IsoDirection direction, string skeletonVariant)
        {
            var animationDirection = direction.IsReflection()
                ? direction.GetReflectedDirection()
                : direction;

            var builder = new StringBuilder(_baseSkeletonName);

            if (skeletonVariant != null)
            {
                builder.Append(skeletonVariant);
            }

            if (direction != IsoDirection.None)
            {
                builder.Append(SKELETON_NAME_PARTS_SEPARATOR).Append(animationDirection.GetKey());
            }

            builder.Append(SKELETON_DATA_SUFFIX_NAME);
            return builder.ToString();
        }

        /// <summary>
        /// Splits on '_' and reads the second piece as the direction key. The variant is whatever
        /// follows the base name in the first piece, or null when nothing does. For
        /// "HeroRed_NE_SkeletonData" with base "Hero", this gives key "NE" and variant "Red". A
        /// name with no '_' at all gives IsoDirection.None.
        /// </summary>
        private void ParseSkeletonName(string skeletonName, out IsoDirection direction, out string skeletonVariant)
        {
            var startIndex = _baseSkeletonName.Length;
            string[] parts = skeletonName.Split(SKELETON_NAME_PARTS_SEPARATOR);

            if (parts.Length > 1)
            {
                direction = IsoDirectionUtil.ByKey(parts[1]);
            }
            else
            {
                direction = IsoDirection.None;
            }

            // Requires the first piece to be at least as long as the base name; otherwise
            // Substring throws ArgumentOutOfRangeException.
            var variantPart = parts[0].Substring(startIndex);

            if (variantPart.Length == 0)
            {
                skeletonVariant = null;
                return;
            }

            skeletonVariant = variantPart;
        }

        /// <summary>
        /// Returns the first asset in list order that holds animationName exactly as given, with no
        /// direction added. It returns null when none does or the list is null.
        /// </summary>
        [CanBeNull]
        private ISkeletonDataAsset GetAssetByAnimationName(string animationName)
        {
            var dataList = skeletonDataList;
            if (dataList != null)
            {
                var n = dataList.Count;
                for (var i = 0; i < n; ++i)
                {
                    var skeletonDataAsset = dataList[i];
                    if (skeletonDataAsset != null && skeletonDataAsset.HasAnimationWithUid(animationName))
                    {
                        return skeletonDataAsset;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unity appends "(Clone)" to instantiated objects, so it is removed to give clones the
        /// same base name as the object they were made from.
        /// </summary>
        private void Awake()
        {
            _baseSkeletonName = name.Replace("(Clone)", string.Empty);
        }

        /// <summary>
        /// Runs once per instance. An empty list is logged, and the first null slot is logged and
        /// stops the loop. In name mode, a single asset whose name lacks the base-name prefix makes
        /// the text before its first '_' the new base name: asset "Villain_NE_SkeletonData" on
        /// object "Hero" gives base "Villain". With two or more assets, a mismatch is left as it
        /// is.
        /// </summary>
        private void ValidateSkeletons()
        {
            if (_isSkeletonsValidated)
            {
                return;
            }

            var dataList = skeletonDataList;
            var n = dataList?.Count;

            if (n <= 0)
            {
                ULog.Error(name + " skeletons are not set!");
            }

            for (var i = 0; i < n; ++i)
            {
                var item = dataList[i];

                if (item == null)
                {
                    ULog.Error(name + " skeletons have empty slots!");
                    break;
                }

                if (!_treatSkeletonAsContainer && !item.name.StartsWith(_baseSkeletonName))
                {
                    if (n == 1)
                    {
                        var parts = item.name.Split(SKELETON_NAME_PARTS_SEPARATOR);
                        _baseSkeletonName = parts[0];
                    }
                }
            }

            _isSkeletonsValidated = true;
        }

        /// <summary>
        /// Builds the target name once before the loop and returns the first asset whose name
        /// equals it exactly, or null.
        /// </summary>
        [CanBeNull]
        private ISkeletonDataAsset GetAssetByDirection(IsoDirection direction, string skeletonVariant)
        {
            var dataList = skeletonDataList;
            if (dataList != null)
            {
                var n = dataList.Count;
                var skeletonName = GetSkeletonName(direction, skeletonVariant);
                for (var i = 0; i < n; ++i)
                {
                    var skeletonDataAsset = dataList[i];
                    var assetName = skeletonDataAsset?.name;

                    if (assetName != null && assetName == skeletonName)
                    {
                        return skeletonDataAsset;
                    }
                }
            }

            return null;
        }
    }
}
