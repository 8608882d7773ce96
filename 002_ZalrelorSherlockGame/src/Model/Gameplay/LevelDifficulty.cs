/*
 * Ranks level difficulty; None is zero, the default, so an unset difficulty reads as None.
 */
namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    public enum LevelDifficulty : int
    {
        None = 0,
        Normal = 1,
        Hard = 2,
        Hardest = 3
    }
}
