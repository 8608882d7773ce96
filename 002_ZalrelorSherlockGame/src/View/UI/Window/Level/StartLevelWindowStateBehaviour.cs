/*
 * Declares a state behaviour over StartLevelWindowState and a serializable field that exposes it
 * as an IStateBehaviour of that state.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class StartLevelWindowStateBehaviour : StateBehaviour<StartLevelWindowState>
	{
	}

	[Serializable]
	public class StartLevelWindowStateBehaviourField : SerializableField<StartLevelWindowStateBehaviour, IStateBehaviour<StartLevelWindowState>>
	{
	}
}
