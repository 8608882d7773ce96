using System;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
  public static class SpineDirectorExtension
  {
    /// <summary>
    /// Returns the only animation uid, for callers that give no animation name; zero or several
    /// uids throw.
    /// </summary>
    public static string GetSingleAnimation([NotNull] this ISpineDirector director)
    {
      if (director == null)
        throw new ArgumentNullException(nameof (director));
      string[] animationUids = director.GetAnimationUids();
      if (animationUids.Length == 1)
        return animationUids[0];
      throw new InvalidOperationException("You can pass null only if animations has 1 item. " + animationUids.Length + " found. Director: " + director);
    }

    /// <summary>
    /// Duration of the animation in the director's current skeleton variant, without direction.
    /// </summary>
    public static float GetAnimationDuration([NotNull] this ISpineDirector director, string animationName) =>
      director.GetAnimationDuration(animationName, IsoDirection.None);

    /// <summary>
    /// Duration of the animation in the director's current skeleton variant.
    /// </summary>
    public static float GetAnimationDuration([NotNull] this ISpineDirector director, string animationName,
      IsoDirection direction) =>
      director.GetAnimationDuration(animationName, direction, director.currentSkeletonVariant);

    /// <summary>
    /// Plays the animation without direction.
    /// </summary>
    public static void Play([NotNull] this ISpineDirector director, string animationName, bool loop = false,
      float speedMultiply = 1f, bool ignoreMixing = false, float animationPosition = -1f) =>
      director.Play(animationName, IsoDirection.None, loop, speedMultiply, ignoreMixing, animationPosition);

    /// <summary>
    /// Plays the animation without direction and reports its completion.
    /// </summary>
    public static void Play([NotNull] this ISpineDirector director, string animationName,
      DidComplete<string> onPlayDidComplete, float speedMultiply = 1f, bool ignoreMixing = false,
      float animationPosition = -1f) =>
      director.Play(animationName, IsoDirection.None, onPlayDidComplete, speedMultiply, ignoreMixing,
        animationPosition);
  }
}
