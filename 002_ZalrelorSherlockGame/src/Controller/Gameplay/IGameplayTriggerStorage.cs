/*
 * Exposes three read-only triggers, for swaps, for state and for an idle field, and extends
 * IDisposable.
 */
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayTriggerStorage : IDisposable
    {
        Trigger swapTrigger { get; }

        Trigger stateTrigger { get; }

        Trigger fieldIdleTrigger { get; }
    }
}
