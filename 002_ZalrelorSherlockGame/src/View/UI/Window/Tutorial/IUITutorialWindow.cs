/*
 * Tutorial window contract: Setup places optional hint text, a hint position, and an arrow with a
 * Vector2 position and a Direction2D45 direction, using the UI camera. It also takes optional
 * cover holes and a skip flag, and the window exposes a skip trigger and icon.
 */
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Enum;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Tutorial
{
    /// <summary>
    /// Интерфейс окна обучения.
    /// </summary>
    public interface IUITutorialWindow : IUIWindow<object>
    {
        /// <summary>
        /// Триггер для кнопки пропуска обучения.
        /// </summary>
        [CanBeNull]
        ITrigger skipTrigger { get; }

        /// <summary>
        /// May be null.
        /// </summary>
        [CanBeNull]
        IUIComponentView skipIcon { get; }

        /// <summary>
        /// holes defaults to null and canSkip to true; localizedText is marked CanBeNull.
        /// </summary>
        void Setup([CanBeNull] string localizedText, TutorialHintPositionData hintPosition, Vector2 arrowPosition, Direction2D45 arrowDirection,
            [NotNull] ICameraDisplay uiCamera, FillCoverHole[] holes = null, bool canSkip = true);
    }
}
