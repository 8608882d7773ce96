/*
 * Exposes one animation's Spine components, initial flips and a validity flag. It can be
 * initialized, updated by hand through ISpineAnimationUpdater, or given a new skeleton asset.
 */
using JetBrains.Annotations;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public interface ISpineSkeletonAnimationWrapper : ISpineAnimationUpdater
    {
        bool initialFlipX { get; }
        bool initialFlipY { get; }
        bool isValid { get; }

        ISkeletonAnimation skeletonAnimation { get; }
        IAnimationStateComponent animationStateComponent { get; }
        ISkeletonComponent skeletonComponent { get; }

        void Initialize(bool overwrite);
        void ReplaceSkeletonAsset([NotNull] ISkeletonDataAsset skeletonAsset);
    }
}
