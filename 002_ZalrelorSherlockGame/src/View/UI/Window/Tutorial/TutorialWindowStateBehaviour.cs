using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Tutorial
{
    /// <summary>
    /// State switch for the tutorial window (whether the step can be skipped).
    /// </summary>
    public class TutorialWindowStateBehaviour : StateBehaviour<TutorialWindowState>
    {
    }

    [Serializable]
    public class TutorialWindowStateBehaviourField : SerializableField<TutorialWindowStateBehaviour, IStateBehaviour<TutorialWindowState>>
    {
    }
}
