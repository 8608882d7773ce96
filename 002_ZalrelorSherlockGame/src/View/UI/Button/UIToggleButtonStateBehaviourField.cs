/*
 * Serializable field type pairing UIToggleButtonStateBehaviour with
 * IStateBehaviour<UIToggleButtonState>; UIToggleButton holds one as its state switcher.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    [ExcludeFromCodeCoverage]
    [Serializable]
    public class UIToggleButtonStateBehaviourField : SerializableField<UIToggleButtonStateBehaviour, IStateBehaviour<UIToggleButtonState>>
    {
    }
}
