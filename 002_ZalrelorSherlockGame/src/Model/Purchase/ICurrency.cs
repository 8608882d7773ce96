/*
 * Currency descriptor made of a uid, a code string and a CurrencyType.
 */
namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    public interface ICurrency
    {
        string uid { get; }
        
        string code { get; }
        
        CurrencyType type { get; }
    }
}
