/*
 * Four 2D directions, plus None as the zero default.
 */
namespace Zalrelor.Sherlock.Support.Enum
{
    public enum Direction2D
    {
        None,

        Top,
        Left,
        Bottom,
        Right
    }
}
