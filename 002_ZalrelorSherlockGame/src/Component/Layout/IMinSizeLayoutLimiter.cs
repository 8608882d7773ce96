namespace Zalrelor.Sherlock.Game.Component.Layout
{
    /// <summary>
    /// Keeps a layout element at least as wide as its widest active transform.
    /// </summary>
    public interface IMinSizeLayoutLimiter
    {
    }
}
