/*
 * One tutorial step: optional localized text, hint position and arrow data, optional cover holes,
 * whether skipping is allowed at this point, and an optional completion trigger.
 */
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Tutorial
{
  public interface ITutorialStep : IModel, IStringRepresentable
  {
    [CanBeNull]
    string localizedText { get; }

    TutorialHintPositionData hintPosition { get; }

    TutorialArrowData arrow { get; }

    [CanBeNull]
    FillCoverHole[] holes { get; }

    /// <summary>
    /// Может ли игрок скипнуть обучение на данном моменте.
    /// </summary>
    bool isCanSkip { get; }

    [CanBeNull]
    ITrigger completeTrigger { get; }
  }
}
