using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Интерфейс окна включения уведомлений.
    /// </summary>
    public interface IUIEnableNotifyWindow : IUIWindow<object>
    {
        /// <summary>
        /// Триггер кнопки "Позже".
        /// </summary>
        ITrigger laterTrigger { get; }
        
        /// <summary>
        /// Триггер кнопки "Да".
        /// </summary>
        ITrigger enableTrigger { get; }
    }
}
