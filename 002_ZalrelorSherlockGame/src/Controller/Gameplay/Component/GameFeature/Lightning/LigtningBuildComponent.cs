/*
 * Data-less State-context flag component; ToString returns its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning
{
    [State]
    public class LigtningBuildComponent : IComponent
    {
        public override string ToString() => "LigtningBuild";
    }
}
