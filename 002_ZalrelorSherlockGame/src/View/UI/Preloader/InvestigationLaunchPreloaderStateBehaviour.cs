using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
	/// <summary>
	/// Concrete type so the state behaviour can be serialized as a Unity component.
	/// </summary>
	public class InvestigationLaunchPreloaderStateBehaviour : StateBehaviour<InvestigationLaunchPreloaderState>
	{
	}

	
	[Serializable]
	public class
		InvestigationLaunchPreloaderStateBehaviourField :
			SerializableField<InvestigationLaunchPreloaderStateBehaviour, IStateBehaviour<InvestigationLaunchPreloaderState>>
	{
	}
}
