using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Hint
{
    /// <summary>
    /// View всплывающей подсказки на локации
    /// </summary>
    public interface IUIHint : IDisposableUIComponent
    {
        /// <summary>
        /// Звук появления подсказки
        /// </summary>
        SoundEffect sound { get; }
    }
}
