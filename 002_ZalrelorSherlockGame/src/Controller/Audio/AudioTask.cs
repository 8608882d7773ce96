/*
 * Base classes for audio tasks. They fix the error domain and the log section to audio, and
 * AudioTask is the form whose result type is object.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public abstract class AudioTask<TResultData> : TaskBase<TResultData>
    {
        /// <summary>
        /// Not assigned here, so a subclass must set it before it reads it.
        /// </summary>
        protected IAudioManager _audioManager;

        protected override string errorDomain
        {
            get { return AudioErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Audio;
            }
        }
    }

    public abstract class AudioTask : AudioTask<object>
    {
    }

}
