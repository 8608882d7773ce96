/*
 * Declares a state behaviour that switches over InputNameWindowState, plus a serializable field
 * that exposes it as an IStateBehaviour of that state.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Input
{
	public class InputNameWindowStateBehaviour : StateBehaviour<InputNameWindowState>
	{
	}

	[Serializable]
	public class StartLevelWindowStateBehaviourField : SerializableField<InputNameWindowStateBehaviour, IStateBehaviour<InputNameWindowState>>
	{
	}
}
