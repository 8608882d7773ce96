/*
 * Row stored in the SQLite table inventory_item; the shared unique index name makes the pair of
 * type and itemId unique together.
 */
using SQLite;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    [Table("inventory_item")]
    public class InventoryItemData : IData
    {
        [Unique(Name = "type_itemId")]
        public InventoryItemType type { get; set; }
        
        [Unique(Name = "type_itemId")]
        public int itemId { get; set; }
        
        public int count { get; set; }
    }
}
