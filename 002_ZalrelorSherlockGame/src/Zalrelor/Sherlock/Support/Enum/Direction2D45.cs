namespace Zalrelor.Sherlock.Support.Enum
{
    /// <summary>
    /// Eight directions in 45 degree steps, counter-clockwise as Direction2D counts them, so that
    /// Top is 90 degrees and Right is 0; None is the zero value.
    /// </summary>
    public enum Direction2D45
    {
        None,

        RightTop,
        Top,
        LeftTop,
        Left,
        LeftBottom,
        Bottom,
        RightBottom,
        Right
    }
}
