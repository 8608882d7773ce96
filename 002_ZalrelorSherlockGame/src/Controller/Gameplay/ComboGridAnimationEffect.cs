namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Компоненты комбинации Grid-эффекта анимации.
    /// </summary>
    public enum ComboGridAnimationEffect
    {
        /// <summary>
        /// Parts of a combo grid effect: the effect itself, the main element and the other
        /// elements.
        /// </summary>
        ComboGridEffect,
        
        ComboGridMainElement,
        
        ComboGridElement
    }
}
