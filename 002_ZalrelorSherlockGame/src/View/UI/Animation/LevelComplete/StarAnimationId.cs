/*
 * Holds four string constants naming star animations: appear, idle, disappear and a disappear
 * effect.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class StarAnimationId
    {
        public const string APPEAR = "Appear";

        public const string IDLE = "Idle";

        public const string DISAPPEAR = "Disappear";

        public const string DISAPPEAR_EFFECT = "DisappearEffect";
    }
}
