/*
 * Defines the error domain string and numeric codes for audio failures. Each constant identifies
 * one failure kind inside the audio domain, and AudioTask reports errors under that domain.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public static class AudioErrorCode
    {
        /// <summary>
        /// Returned as errorDomain by AudioTask and its subclasses.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Audio";

        public const int UNKNOWN = 0;
        public const int REQUESTED_MUSIC_ALREADY_PLAYING = 1;
        public const int LOAD_AUDIO_CLIP_FAILED = 2;
        public const int CREATE_AUDIO_PLAYER_FAILED = 3;
        public const int STOP_PLAYING_MUSIC_FAILED = 4;
        public const int START_SOUNDTRACK_FAILED = 5;
        public const int PLAY_SOUND_EFFECT_FAILED = 6;
    }
}
