using Zalrelor.Sherlock.Game.Controller;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Creates the Spine components for a GameObject.
    /// </summary>
    [PublicAPI]
    public interface ISpineAnimationComponentFactory : IFactory
    {
        /// <summary>
        /// Удаляет все компоненты SkeletonAnimation (кроме того, что будет добавлен в результате работы метода)
        /// и добавляет новый с указанным SkeletonDataAsset.
        /// </summary>
        /// <returns>Созданный модифицированный компонент</returns>
        [NotNull]
        SkeletonAnimation ReplaceSkeletonAnimation(
            GameObject gameObject,
            SkeletonDataAsset skeletonDataAsset
        );

        /// <summary>
        /// Wraps the given animation in the ISpineSkeletonAnimation interface.
        /// </summary>
        [NotNull]
        ISpineSkeletonAnimation CreateSpineSkeletonAnimation([NotNull] ISpineSkeletonAnimationWrapper animation);
    }
}
