using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    /// <summary>
    /// Поведение состояния маркера таймера на локации.
    /// </summary>
    public class LocationTimerMarkerStateBehaviour : StateBehaviour<LocationTimerMarkerState>
    {
    }

    /// <summary>
    /// Поле поведения состояния маркера таймера на локации.
    /// </summary>
    [Serializable]
    public class LocationTimerMarkerStateBehaviourField : SerializableField<
        LocationTimerMarkerStateBehaviour,
        IStateBehaviour<LocationTimerMarkerState>>
    {
    }
}
