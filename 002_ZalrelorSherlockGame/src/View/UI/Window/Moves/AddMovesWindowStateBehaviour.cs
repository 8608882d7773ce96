/*
 * Specializes the generic state behaviour for AddMovesWindowState and wraps it in a serializable
 * field; UIAddMovesWindow switches its booster layouts through this field.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    public class AddMovesWindowStateBehaviour : StateBehaviour<AddMovesWindowState>
    {
    }

    [Serializable]
    public class AddMovesWindowStateBehaviourField: SerializableField<AddMovesWindowStateBehaviour, IStateBehaviour<AddMovesWindowState>>
    {
    }
}
