/*
 * Defines the error domain string and numeric codes for camera failures: a missing scene view, a
 * missing camera component or a missing point.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support;

namespace Zalrelor.Sherlock.Game.Controller.Camera
{
    public class CameraErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Camera";

        public const int UNKNOWN = 0;
        public const int SCENE_VIEW_NOT_FOUND = 1;
        public const int CAMERA_COMPONENT_NOT_FOUND = 2;
        public const int POINT_NOT_FOUND = 3;
    }
}
