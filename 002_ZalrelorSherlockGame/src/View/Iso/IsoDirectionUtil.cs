using System;

namespace Zalrelor.Sherlock.Game.View.Iso
{
    /// <summary>
    /// Углы, ключи и отражения направлений в изометрии.
    /// </summary>
    /// <remarks>
    /// Angles are degrees clockwise from screen up, 45 degrees per direction: Forward is 0,
    /// Right is 90, Back is 180 and Left is 270. Right-hand directions have no skeletons of their
    /// own: they are the left-hand ones played with X flipped.
    /// </remarks>
    public static class IsoDirectionUtil
    {
        private const float STEP_DEGREES = 45f;

        /// <summary>
        /// Directions clockwise from screen up.
        /// </summary>
        private static readonly IsoDirection[] _clockwise =
        {
            IsoDirection.Forward,
            IsoDirection.RightForward,
            IsoDirection.Right,
            IsoDirection.RightBack,
            IsoDirection.Back,
            IsoDirection.LeftBack,
            IsoDirection.Left,
            IsoDirection.LeftForward,
        };

        /// <summary>
        /// Keys used in skeleton names, in the order of <see cref="_clockwise"/>.
        /// </summary>
        private static readonly string[] _keys = { "F", "RF", "R", "RB", "B", "LB", "L", "LF" };

        /// <summary>
        /// None has no angle and reads as 0.
        /// </summary>
        public static float GetAngle(IsoDirection direction)
        {
            var index = Array.IndexOf(_clockwise, direction);
            return index < 0 ? 0f : index * STEP_DEGREES;
        }

        /// <summary>
        /// The nearest of the eight directions; any angle is accepted, e.g. -90 and 270 both give
        /// Left.
        /// </summary>
        public static IsoDirection ByAngle(float angle)
        {
            var steps = (int) Math.Round(angle / STEP_DEGREES, MidpointRounding.AwayFromZero);
            var count = _clockwise.Length;
            return _clockwise[((steps % count) + count) % count];
        }

        /// <summary>
        /// The neighbouring direction; None stays None.
        /// </summary>
        public static IsoDirection GetNext(IsoDirection direction, bool clockwise)
        {
            var index = Array.IndexOf(_clockwise, direction);
            if (index < 0)
                return direction;

            var count = _clockwise.Length;
            return _clockwise[(index + (clockwise ? 1 : count - 1)) % count];
        }

        /// <summary>
        /// Key of the direction in skeleton names; None has an empty key.
        /// </summary>
        public static string GetKey(this IsoDirection direction)
        {
            var index = Array.IndexOf(_clockwise, direction);
            return index < 0 ? string.Empty : _keys[index];
        }

        /// <summary>
        /// Direction by its key; an unknown or empty key gives None.
        /// </summary>
        public static IsoDirection ByKey(string key)
        {
            var index = Array.IndexOf(_keys, key);
            return index < 0 ? IsoDirection.None : _clockwise[index];
        }

        /// <summary>
        /// True for the right-hand directions, which are drawn as their mirrored left-hand ones.
        /// </summary>
        public static bool IsReflection(this IsoDirection direction)
        {
            return direction == IsoDirection.RightForward
                   || direction == IsoDirection.Right
                   || direction == IsoDirection.RightBack;
        }

        /// <summary>
        /// The direction mirrored left to right; Forward, Back and None stay as they are.
        /// </summary>
        public static IsoDirection GetReflectedDirection(this IsoDirection direction)
        {
            switch (direction)
            {
                case IsoDirection.RightForward: return IsoDirection.LeftForward;
                case IsoDirection.Right: return IsoDirection.Left;
                case IsoDirection.RightBack: return IsoDirection.LeftBack;
                case IsoDirection.LeftForward: return IsoDirection.RightForward;
                case IsoDirection.Left: return IsoDirection.Right;
                case IsoDirection.LeftBack: return IsoDirection.RightBack;
                default: return direction;
            }
        }
    }
}
