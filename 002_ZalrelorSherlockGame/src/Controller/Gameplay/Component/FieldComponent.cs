using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// The board size in cells; one per game context.
    /// </summary>
    [GameAttribute]
    [Unique]
    public class FieldComponent : IComponent
    {
        public int width;
        public int height;

        public override string ToString()
        {
            return $"Field{{width={width}, height={height}}}";
        }
    }
}
