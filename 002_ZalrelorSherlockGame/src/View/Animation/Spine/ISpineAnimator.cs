using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// An animator backed by Spine skeletons that can switch skeleton variants.
    /// </summary>
    [PublicAPI]
    public interface ISpineAnimator : IAnimator
    {
        /// <summary>
        /// Provides access to the current skeleton.
        /// </summary>
        ISpineSkeletonProvider skeletonProvider { get; }

        /// <summary>
        /// null - default skeleton
        /// </summary>
        [CanBeNull]
        string skeletonVariant { get; set; }
    }
}
