using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Finds skeleton animations by name, direction and variant.
    /// </summary>
    [PublicAPI]
    public interface ISpineSkeletonProvider : IDisposableEntityBehaviour
    {
        /// <summary>
        /// skeletonVariant - if null, then it is ignored when searching
        /// </summary>
        bool HasSkeletonWithAnimation(
            [NotNull, NotEmpty] string animationName,
            IsoDirection                direction,
            string      skeletonVariant = null
        );

        /// <summary>
        /// direction - if null, then it is ignored when searching
        /// </summary>
        /// <returns>Если анимация не найдена, то <b>null</b>.</returns>
        [CanBeNull]
        ISpineSkeletonAnimation GetSkeletonAnimation(
            [NotNull, NotEmpty] string animationName,
            IsoDirection                direction,
            string skeletonVariant
        );

        /// <summary>
        /// A null variant means the default skeleton.
        /// </summary>
        float GetAnimationDuration([NotNull, NotEmpty] string animationName, IsoDirection direction, [CanBeNull] string skeletonVariant);

        /// <returns>Если анимация не найдена, то <b>null</b>.</returns>
        [CanBeNull]
        ISpineSkeletonAnimation GetCurrentSkeletonAnimation();

        /// <summary>
        /// Never null.
        /// </summary>
        [NotNull]
        string[] GetAnimationUids();

        /// <summary>
        /// Возвращает список эффективных названий анимаций (без направления)
        /// </summary>
        [NotNull]
        string[] GetAnimationNames([CanBeNull] string skeletonVariant, IsoDirection isoDirection);

        /// <summary>
        /// Variants available for one direction; never null.
        /// </summary>
        [NotNull]
        string[] GetSkeletonVariants(IsoDirection isoDirection);

        /// <summary>
        /// Never null; with no variant the default skeleton is checked.
        /// </summary>
        [NotNull]
        IsoDirection[] GetSupportedDirections(string skeletonVariant = null);
    }
}
