namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Панель с переключаемыми табами
    /// </summary>
    public interface IUITabBar : IUIComponent
    {
        /// <summary>
        /// Индекс выделенного таба.
        /// </summary>
        ushort selectedTabIndex { set; get; }

        /// <summary>
        /// Можно ли менять местами выделенные табы (активные).
        /// Если false, то сортирует по исходному порядку. 
        /// Если true, то активные табы будут перемещаться в начало списка.
        /// </summary>
        bool isSortable { set; get; }
    }
}
