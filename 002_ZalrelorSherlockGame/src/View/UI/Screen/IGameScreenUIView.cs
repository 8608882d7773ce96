using Zalrelor.Sherlock.Game.View.UI.Button;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
    /// <summary>
    /// Контейнер для компонентов игрового UI.
    /// </summary>
    public interface IGameScreenUIView : IUIComponentView
    {
        /// <summary>
        /// Кнопка настройки.
        /// </summary>
        IUIButton settingsButton { get; }
        
        /// <summary>
        /// Панель настроек.
        /// </summary>
        IUISettingsPanel settingsPanel { get; }
        
        /// <summary>
        /// Бонус-накопительный.
        /// </summary>
        IUIAccumulativeBonus accumulativeBonusView { get; }
        
        /// <summary>
        /// Игровая панель - список целей, бустеры и список ходов.
        /// </summary>
        IUIGamePanel gamePanelView { get; }
    }
}
