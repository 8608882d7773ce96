/*
 * Serializable field that holds a UIBoosterViewStateBehaviour and exposes it as an IStateBehaviour
 * over booster view states.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
    [Serializable]
    public class UIBoosterViewStateBehaviourField
        : SerializableField<UIBoosterViewStateBehaviour, IStateBehaviour<UIBoosterViewState>> { }
}
