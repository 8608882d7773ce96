/*
 * Error domain and integer codes that video tasks attach to their failures; VideoTask reports
 * domain as its error domain.
 */
namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public static class VideoErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Video";

        public const int UNKNOWN = 0;
        public const int LOAD_VIDEO_FAILED = 2;
        public const int PREPARE_VIDEO_FAILED = 2;
        public const int PLAYING_VIDEO_FAILED = 3;
        public const int PLAYING_INTRO_FAILED = 4;
        public const int CAMERA_IS_REQUIRED = 5;
        public const int DISABLE_SHOW_INTRO_FAILED = 6;
    }
}
