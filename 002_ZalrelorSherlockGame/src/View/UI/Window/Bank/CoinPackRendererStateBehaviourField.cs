/*
 * Serializable field type holding a CoinPackRendererStateBehaviour exposed as IStateBehaviour of
 * CoinPackRendererState.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    [Serializable]
    public class CoinPackRendererStateBehaviourField :
        SerializableField<CoinPackRendererStateBehaviour, IStateBehaviour<CoinPackRendererState>>
    {
    }
}
