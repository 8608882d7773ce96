/*
 * Currency kinds with implicit values: None 0, Coins 1, Real 2.
 */
namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    public enum CurrencyType : int
    {
        None,
        Coins,
        Real
    }
}
