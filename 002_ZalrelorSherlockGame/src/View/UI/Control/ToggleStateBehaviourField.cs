/*
 * Single serializable reference to a ToggleStateBehaviour, accessed as IToggleStateBehaviour; see
 * ToggleStateBehaviourArrayField for the array form.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Поле на основе <see cref="ToggleStateBehaviour" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class ToggleStateBehaviourField : SerializableField<ToggleStateBehaviour, IToggleStateBehaviour>
    {
        public ToggleStateBehaviourField()
        {
        }
    }
}
