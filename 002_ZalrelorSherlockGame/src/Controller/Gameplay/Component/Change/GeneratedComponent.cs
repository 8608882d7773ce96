/*
 * Game-context component that records a single entity id on the entity carrying it.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Change
{
    [GameAttribute]
    public class GeneratedComponent : IComponent
    {
        public int entityId;

        public override string ToString()
        {
            return $"Generated{{{entityId}}}";
        }
    }
}
