/*
 * Wraps a Spine SkeletonDataAsset, exposing its name, the raw asset and a check for an animation
 * by id.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public interface ISkeletonDataAsset
    {
        string name { get; }

        [NotNull]
        SkeletonDataAsset GetData();
        bool              HasAnimationWithUid(string animationName);

        /// <summary>
        /// Fills a list the caller supplies rather than returning a new one.
        /// </summary>
        void FillWithAnimationUids([NotNull] List<string> uids);
    }
}
