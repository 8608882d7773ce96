/*
 * Game-context flag component with no fields; ToString prints it as MainLayer.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
    [Game]
    public class MainLayerComponent : IComponent
    {
        public override string ToString() => "MainLayer";
    }
}
