/*
 * Game-context flag component with no data; ToString returns only its name for logging.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall
{
    [Game]
    public class CellFallBlockComponent : IComponent
    {
        public override string ToString() => "CellFallBlock";
    }
}
