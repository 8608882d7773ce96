namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>
    /// Region part of a locale; None means no region.
    /// </summary>
    public enum LocaleRegion
    {
        None,
        Ru,
        Us
    }
}
