using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// Builds errors for results that carry no task of their own.
    /// </summary>
    public static class ResultUtil
    {
        /// <summary>
        /// The description names its source as tasks do, e.g. "SpineDirector#Play interrupted";
        /// the localized message becomes the error's message for the player.
        /// </summary>
        public static IError CreateError(string domain, int code, ILocalizedString localizedMessage,
            string message, string className, string methodName, IError parentError = null)
        {
            var description = className + '#' + methodName;
            if (message != null)
            {
                description += " " + message;
            }

            return new Error(domain, code, description, localizedMessage?.ToString(), parentError);
        }
    }
}
