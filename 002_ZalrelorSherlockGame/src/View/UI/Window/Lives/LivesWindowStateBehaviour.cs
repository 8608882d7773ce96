/*
 * Specializes the generic state behaviour for LivesWindowState and wraps it in a serializable
 * field that exposes it as IStateBehaviour<LivesWindowState>.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Lives
{
    public class LivesWindowStateBehaviour : StateBehaviour<LivesWindowState>
    {
    }

    [Serializable]
    public class LivesWindowStateBehaviourField : SerializableField<LivesWindowStateBehaviour, IStateBehaviour<LivesWindowState>>
    {
    }
}
