/*
 * Entitas component for the animation context. It ties one IAnimation, identified by id, to the
 * game, state and view entities it concerns, each list given as integer ids.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation
{
    [AnimationAttribute]
    public class AnimationComponent : IComponent
    {
        public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId id;
        public IAnimation value;
        public int[] gameEntityIds;
        /// <summary>
        /// This is the only field with an explicit default, and ToString leaves it out.
        /// </summary>
        public bool useStandardLock = false;
        public int[] stateEntityIds;
        public int[] viewEntityIds;

        public override string ToString()
        {
            return $"Animation{{id={id}, value={value}, gameEntityIds={gameEntityIds.GetStringRepresentation()}, stateEntityIds={stateEntityIds.GetStringRepresentation()}, viewEntityIds={viewEntityIds.GetStringRepresentation()}}}";
        }
    }
}
