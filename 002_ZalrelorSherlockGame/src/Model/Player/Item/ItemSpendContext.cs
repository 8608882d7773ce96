namespace Zalrelor.Sherlock.Game.Model.Player.Item
{
    /// <summary>
    /// Reason an item was spent or removed from the player.
    /// </summary>
    public enum ItemSpendContext : int
    {
        ConsoleCommand = 0,
        LevelFailed = 1,
        Apply = 2, // бустеры
        StartMissionAction = 3, // бустеры
        Purchase = 4 // покупка бустеры на игру
    }
}
