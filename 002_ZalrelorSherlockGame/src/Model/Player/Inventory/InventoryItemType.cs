namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    /// <summary>
    /// Тип элемента хранилища.
    /// </summary>
    public enum InventoryItemType : int
    {
        /// <summary>
        /// None is the default for an unset inventory item type.
        /// </summary>
        None = 0,
        Booster = 1
    }
}
