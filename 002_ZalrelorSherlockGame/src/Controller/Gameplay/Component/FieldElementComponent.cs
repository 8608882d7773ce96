using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// Marks an entity that is an element of the board.
    /// </summary>
    [GameAttribute]
    public class FieldElementComponent : IComponent
    {
        public override string ToString()
        {
            return "FieldElement";
        }
    }
}
