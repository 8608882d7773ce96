namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Layer an element occupies in a cell; None marks the absence of a layer.
    /// </summary>
    public enum ElementLayerType : int
    {
        None = 0,
        FieldStructure = 1,
        Substrate = 2,
        Main = 3,
        Cover = 4,
    }
}
