/*
 * Horizontal alignment choices; None is zero, the default for an unset field.
 */
namespace Zalrelor.Sherlock.Support.Enum
{
    public enum HorizontalAlign
    {
        None,

        Left,
        Center,
        Right
    }
}
