namespace Zalrelor.Sherlock.Game.View.Iso
{
    /// <summary>
    /// Builds the uid of a directed animation and takes the animation name back out of it.
    /// </summary>
    /// <remarks>
    /// The uid is the direction key, a separator and the name, e.g. "LF_Idle"; an animation
    /// without direction keeps its plain name.
    /// </remarks>
    public static class IsoViewStateNameGenerator
    {
        public const char SEPARATOR = '_';

        public static string GetUid(string animationName, IsoDirection direction)
        {
            var key = direction.GetKey();
            return key.Length == 0 ? animationName : key + SEPARATOR + animationName;
        }

        /// <summary>
        /// The name without its direction prefix; a uid without a known prefix is returned as is.
        /// </summary>
        public static string GetStateName(this string animationUid)
        {
            var index = animationUid.IndexOf(SEPARATOR);
            if (index > 0 && IsoDirectionUtil.ByKey(animationUid.Substring(0, index)) != IsoDirection.None)
                return animationUid.Substring(index + 1);

            return animationUid;
        }
    }
}
