/*
 * Holds the layer numbers of Unity's built-in Default (0) and UI (5) layers.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public static class GameObjectLayer
    {
        public const int DEFAULT = 0;

        public const int UI = 5;
    }
}
