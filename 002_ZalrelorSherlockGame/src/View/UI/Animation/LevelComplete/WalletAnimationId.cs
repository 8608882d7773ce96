/*
 * Holds string animation names for the wallet; the popup's opening animation plays APPEAR when the
 * wallet shows.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class WalletAnimationId
    {
        public const string APPEAR = "Appear";

        public const string COIN_IN_EFFECT = "CoinInEffect";

        public const string COINS_IN_BACK= "CoinInBack";

        public const string COUNT_IN_FRONT = "CoinInFront";

        public const string COUNTER_EFFECT = "CounterEffect";
        
        public const string COUNTER_EFFECT_LONG = "CounterEffectLong";
        
        public const string DISAPPEAR = "Disappear";
    }
}
