using System;
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// Base of the components that describe an element in saved level data; saving collects the
    /// components of this kind from each element entity.
    /// </summary>
    [Serializable]
    public abstract class ElementDataComponent : IComponent
    {
    }
}
