using System;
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
      throw new InvalidOperationException("You can pass null only if animations has 1 item. " + (object) animationUids.Length + " found. Director: " + (object) director);
    }
  }
}
