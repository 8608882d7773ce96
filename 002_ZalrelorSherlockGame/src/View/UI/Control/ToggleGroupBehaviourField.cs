/*
 * Serializable field pairing ToggleGroupBehaviour with the IToggleGroupBehaviour interface, so
 * components can reference a toggle group through its interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Поле на основе <see cref="ToggleGroupBehaviour" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class ToggleGroupBehaviourField : SerializableField<ToggleGroupBehaviour, IToggleGroupBehaviour>
    {
        public ToggleGroupBehaviourField()
        {
        }
    }
}
