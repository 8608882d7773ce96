using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// Marks the single entity that carries the game's data.
    /// </summary>
    [GameAttribute]
    [Unique]
    public class GameDataComponent : IComponent
    {
        public override string ToString()
        {
            return "GameData";
        }
    }
}
