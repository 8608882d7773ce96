/*
 * Holds the string identifiers of two wallet animation events.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class WalletEventId
    {
        public const string COINS_IN_EFFECT_READY = "CoinInEffectReady";

        public const string COUNTER_EFFECT_READY = "CounterEffectReady";
    }
}
