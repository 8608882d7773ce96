/*
 * Game-context component storing a head entity id. EntityIndex generates a lookup in which several
 * entities may share one id, unlike a primary index.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette
{
    [GameAttribute]
    public class StatuetteComponent : IComponent
    {
        [EntityIndex]
        public int headEntityId;
        
        public override string ToString()
        {
            return "Statuette{" + headEntityId + "}";
        }
    }
}
