/*
 * Holds the string constant used as the camera's name.
 */
namespace Zalrelor.Sherlock.Game.Component.Camera
{
    public class CameraName
    {
        public const string CAMERA = "Camera";
    }
}
