/*
 * Array form of ToggleStateBehaviourField, based on SerializableArrayField with the same
 * ToggleStateBehaviour and IToggleStateBehaviour pair.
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
    public class ToggleStateBehaviourArrayField : SerializableArrayField<ToggleStateBehaviour, IToggleStateBehaviour>
    {
        public ToggleStateBehaviourArrayField()
        {
        }
    }
}
