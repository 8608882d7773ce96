using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// The board cell of a game entity. Several entities (layers) may share one cell, so the index
    /// is not a primary one.
    /// </summary>
    [GameAttribute]
    public class PositionComponent : IComponent
    {
        [EntityIndex]
        public Position value;

        public override string ToString()
        {
            return $"Position{{{value}}}";
        }
    }
}
