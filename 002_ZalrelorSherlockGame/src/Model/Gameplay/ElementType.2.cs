namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Kind of board element; the numeric values are part of stored level data.
    /// </summary>
    public enum ElementType : int
    {
        None = 0,
        Crystal = 1,
        Combo = 2,
        Random = 3,
        Glass = 4,
        Statuette = 5,
        Space = 6,
        Chain = 7,
        Crate = 8,
        Button = 9,
        Key = 10,
        Ice = 11,
        Conveyor = 12,
        ConveyorPlate = 13,
        Casket = 14,
        Barrier = 15,
        Rock = 16,
    }
}
