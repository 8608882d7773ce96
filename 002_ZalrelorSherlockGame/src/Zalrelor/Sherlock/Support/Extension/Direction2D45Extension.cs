/*
 * Converts an eight-way direction (plus None) into an angle, into the text alignment it implies,
 * and into its opposite direction. Each member is a pure switch or a formula over the enum value,
 * with no shared state.
 */
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class Direction2D45Extension
    {
        /// <summary>
        /// The angle is the enum's integer value times 45, wrapped with % 360: a value of 3 gives
        /// 135, and a value of 8 gives 360 % 360 = 0. The arithmetic is integer and is only then
        /// widened to float. C# % keeps the sign, so a negative value gives a negative angle.
        /// </summary>
        public static float GetAngleDegrees(this Direction2D45 direction)
        {
            return (int)direction * 45 % 360;
        }

        /// <summary>
        /// Puts the alignment on the side the content is shifted toward. A Left shift gives
        /// Left/Middle, RightTop gives Right/Top, and None gives Center/Middle, which is a real
        /// alignment and not the None fallback.
        /// </summary>
        public static void GetAlignByShiftDirection(
            this Direction2D45 shift, out HorizontalAlign horizontalAlign, out VerticalAlign verticalAlign)
        {
            // Each case returns at once, so the assignments after the switch run only for values
            // that match none of the nine cases.
            switch (shift)
            {
                case Direction2D45.None:
                {
                    horizontalAlign = HorizontalAlign.Center;
                    verticalAlign = VerticalAlign.Middle;
                    return;
                }
                case Direction2D45.Top:
                {
                    horizontalAlign = HorizontalAlign.Center;
                    verticalAlign = VerticalAlign.Top;
                    return;
                }
                case Direction2D45.LeftTop:
                {
                    horizontalAlign = HorizontalAlign.Left;
                    verticalAlign = VerticalAlign.Top;
                    return;
                }
                case Direction2D45.Left:
                {
                    horizontalAlign = HorizontalAlign.Left;
                    verticalAlign = VerticalAlign.Middle;
                    return;
                }
                case Direction2D45.LeftBottom:
                {
                    horizontalAlign = HorizontalAlign.Left;
                    verticalAlign = VerticalAlign.Bottom;
                    return;
                }
                case Direction2D45.Bottom:
                {
                    horizontalAlign = HorizontalAlign.Center;
                    verticalAlign = VerticalAlign.Bottom;
                    return;
                }
                case Direction2D45.RightBottom:
                {
                    horizontalAlign = HorizontalAlign.Right;
                    verticalAlign = VerticalAlign.Bottom;
                    return;
                }
                case Direction2D45.Right:
                {
                    horizontalAlign = HorizontalAlign.Right;
                    verticalAlign = VerticalAlign.Middle;
                    return;
                }
                case Direction2D45.RightTop:
                {
                    horizontalAlign = HorizontalAlign.Right;
                    verticalAlign = VerticalAlign.Top;
                    return;
                }
            }

            // A value outside the nine named cases gets None on both axes, so callers can tell an
            // unknown direction apart from centred content.
            horizontalAlign = HorizontalAlign.None;
            verticalAlign = VerticalAlign.None;
        }

        /// <summary>
        /// Reflects the direction through the centre, so both axes flip: LeftTop becomes
        /// RightBottom. Applying it twice gives back the original for all nine named values.
        /// </summary>
        public static Direction2D45 GetOpposite(this Direction2D45 direction)
        {
            switch (direction)
            {
                case Direction2D45.None:
                {
                    return Direction2D45.None;
                }
                case Direction2D45.Top:
                {
                    return Direction2D45.Bottom;
                }
                case Direction2D45.LeftTop:
                {
                    return Direction2D45.RightBottom;
                }
                case Direction2D45.Left:
                {
                    return Direction2D45.Right;
                }
                case Direction2D45.LeftBottom:
                {
                    return Direction2D45.RightTop;
                }
                case Direction2D45.Bottom:
                {
                    return Direction2D45.Top;
                }
                case Direction2D45.RightBottom:
                {
                    return Direction2D45.LeftTop;
                }
                case Direction2D45.Right:
                {
                    return Direction2D45.Left;
                }
                case Direction2D45.RightTop:
                {
                    return Direction2D45.LeftBottom;
                }
            }

            // Unknown values map to None, the same result that None itself gives.
            return Direction2D45.None;
        }
    }
}
