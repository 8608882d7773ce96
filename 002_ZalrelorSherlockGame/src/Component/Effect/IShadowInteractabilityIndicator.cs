namespace Zalrelor.Sherlock.Game.Component.Effect
{
    /// <summary>
    /// Colours shadows by a button's interactability.
    /// </summary>
    public interface IShadowInteractabilityIndicator
    {
    }
}
