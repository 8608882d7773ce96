using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// An id unique within its context, by which animations and locks refer to entities.
    /// </summary>
    [GameAttribute]
    [ViewAttribute]
    [StateAttribute]
    [AnimationAttribute]
    public class IdComponent : IComponent
    {
        [PrimaryEntityIndex]
        public int value;

        public override string ToString()
        {
            return $"Id{{{value}}}";
        }
    }
}
