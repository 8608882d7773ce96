namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Layer an element occupies in a cell; None marks the absence of a layer.
    /// </summary>
    public enum ElementLayerType : int
    {
        /// <summary>
        /// Нет (для корректной работы должно быть 0)
        /// </summary>
        None = 0,

        /// <summary>
        /// Структура поля
        /// </summary>
        FieldStructure = 1,

        /// <summary>
        /// Подложка (слой под основным)
        /// </summary>
        Substrate = 2,

        /// <summary>
        /// Основной слой, в котором как правило находятся драгоценные камни которые можно перемещать.
        /// </summary>
        Main = 3,

        /// <summary>
        /// Покрытие (слой поверх основного)
        /// </summary>
        Cover = 4,
    }
}
