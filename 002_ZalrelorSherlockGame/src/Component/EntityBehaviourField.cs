using System;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Serializable field that stores an EntityBehaviour and exposes it as IEntityBehaviour.
    /// </summary>
    [Serializable]
    public class EntityBehaviourField : SerializableField<EntityBehaviour, IEntityBehaviour>
    {
    }
}
