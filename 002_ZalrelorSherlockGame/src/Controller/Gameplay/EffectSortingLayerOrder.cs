namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Типы слоев.
    /// </summary>
    public enum EffectSortingLayerOrder
    {
        /// <summary>
        /// Values are implicit, from 0. SwapCoverEffect is the base for cover layers, and each
        /// cover above it takes the next order. Inserting a member here shifts every later value.
        /// </summary>
        None,

        /// <summary>
        /// Основной слой эффектов.
        /// </summary>
        SwapMainLayerEffect,

        /// <summary>
        /// Слои эффектов для обложек. Начиная с этого значения кадый следующий слой выше.
        /// </summary>
        SwapCoverEffect,

        /// <summary>
        /// Хрустальная шкатулка.
        /// </summary>
        CasketCrystal,

        /// <summary>
        /// Эффекты замены в шкатулке.
        /// </summary>
        CasketReplaceEffect
    }
}
