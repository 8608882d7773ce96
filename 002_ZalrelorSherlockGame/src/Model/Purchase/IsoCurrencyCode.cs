/*
 * ISO 4217 codes for rubles and US dollars, as string constants.
 */
namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    public static class IsoCurrencyCode
    {
        public const string RUB = "RUB";
        public const string USD = "USD";
    }
}
