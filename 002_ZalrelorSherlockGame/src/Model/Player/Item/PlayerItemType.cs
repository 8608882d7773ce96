/*
 * Kinds of player items, numbered from zero; Coin is the default value.
 */
namespace Zalrelor.Sherlock.Game.Model.Player.Item
{
    public enum PlayerItemType : int
    {
        Coin = 0,
        Life = 1,
        UnlimitedLives = 2,
        Booster = 3,
        Star = 4,
        AdditionalMoves = 5,
        GameComboBonus = 6,
        MissionActionSpeedUp = 7
    }
}
