/*
 * Groups camera movement constants: a default speed, a speed coefficient and a minimum move
 * distance.
 */
namespace Zalrelor.Sherlock.Game.Component.Camera
{
    /// <summary>
    /// Параметры камеры.
    /// </summary>
    public class CameraParams
    {
        public const float DEFAULT_SPEED = 7f;
        public const float SPEED_COEFFICIENT = 2f;

        public const float MIN_MOVE_DISTANCE = 0.1f;
    }
}
