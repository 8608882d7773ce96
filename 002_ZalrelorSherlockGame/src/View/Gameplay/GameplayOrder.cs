namespace Zalrelor.Sherlock.Game.View.Gameplay
{
    /// <summary>
    /// Sorting orders inside the sorting layers of the game screen, grouped by layer name: e.g.
    /// GameplayOrder.UI.Elements.Animations is the layer "UI - Elements - Animations".
    /// </summary>
    public static class GameplayOrder
    {
        public static class UI
        {
            public static class Elements
            {
                public enum Animations
                {
                    /// <summary>
                    /// Behind the animations, e.g. the lightning along the bonus panel border.
                    /// </summary>
                    BackgroundBorder = 1,

                    /// <summary>
                    /// An element that flies over the ui; its effect is drawn one order below.
                    /// </summary>
                    Animation = 10,
                }
            }
        }

        public static class Gameplay
        {
            public enum Animations
            {
                /// <summary>
                /// Above the other field animations; its effect is drawn one order below.
                /// </summary>
                HighElement = 20,
            }
        }
    }
}
