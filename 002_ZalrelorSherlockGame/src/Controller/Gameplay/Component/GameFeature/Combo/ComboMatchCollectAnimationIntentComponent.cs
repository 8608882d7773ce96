/*
 * Game-context component that lists element entity ids as an int array. ToString formats the array
 * through the GetStringRepresentation extension.
 */
using Entitas;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboMatchCollectAnimationIntentComponent : IComponent
    {
        public int[] elementIds;
        
        public override string ToString()
        {
            return $"ComboMatchCollectAnimationIntent{{elementIds={elementIds.GetStringRepresentation()}}}";
        }
    }
}
