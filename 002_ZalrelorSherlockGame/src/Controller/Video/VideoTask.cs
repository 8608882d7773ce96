/*
 * Base classes for video tasks: every subclass reports errors under the video error domain and
 * logs to the Video section. The non-generic VideoTask fixes the result type to object, as
 * PlayIntroTask uses.
 */
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public abstract class VideoTask<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain => VideoErrorCode.domain;

        protected override LogSection defaultLogSection { get { return LogSection.Video; } }

        /// <summary>
        /// For player errors that arrive as a string rather than an error object; the string goes
        /// into errorData under parentError and the result is the default of TResultData.
        /// </summary>
        protected void FailWithVideoPlayerError(int errorCode, string description, ILocalizedString message, string parentError)
        {
            FailWith(
                errDomain: errorDomain,
                errorCode: errorCode,
                description: description,
                message: message,
                errorData: new Dictionary<string, string>() { { "parentError", parentError } },
                resultData: default(TResultData)
            );
        }
    }

	public abstract class VideoTask : VideoTask<object>
    {
    }
}
