namespace Zalrelor.Sherlock.Game.Model.Player.Item
{
    public enum ItemAcquireContext : int
    {
        /// <summary>
        /// Source of an item; Refund returns an item spent in a transaction that did not complete.
        /// </summary>
        ConsoleCommand = 0,
        Purchased = 1,
        Prize = 2,
        Refund = 3 // for restoring, if item had beed used before broken off transaction
    }
}
