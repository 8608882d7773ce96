/*
 * Forwards early-unlock requests from the state context to animations. Action entities of type
 * EarlyUnlockAnimation carry the id of an animation entity. For each one, the matching animation
 * entity is looked up by that id and flagged EarlyUnlock, or a warning is logged when no such
 * entity exists. The action entity is destroyed either way, so a request is handled once.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Animation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Action;
    using Common;
    using Component.GameFeature.Animation;
    using Component.StateFeature.Action;
    using Entitas;
    using JetBrains.Annotations;
    using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
    
    [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
    public class AnimationEarlyUnlockSystem: ReactiveSystemBase<StateEntity>,
        IAnimationEarlyUnlockSystem
    {
        private AnimationContext _animationContext;

        public AnimationEarlyUnlockSystem(
            [NotNull] StateContext stateContext,
            [NotNull] AnimationContext animationContext) 
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }
            
            _animationContext = animationContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {            
            // ActionTypeMatcher narrows the collector to actions of this type, so other action
            // entities never reach Filter.
            var matcher = new ActionTypeMatcher(ActionType.EarlyUnlockAnimation,
                StateMatcher.AllOf(StateMatcher.Action)
                    .NoneOf(StateMatcher.Destroyed));
            return context.CreateCollector(matcher);
        }

        protected override bool Filter(StateEntity entity)
        {
            // Filter repeats the matcher's tests because the entity can change between being
            // collected and Execute running.
            return entity.hasAction 
                   && entity.action.type == ActionType.EarlyUnlockAnimation
                   && !entity.isDestroyed;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var total = entities.Count;
            var ac = _animationContext;
            for (var i = 0; i < total; i++)
            {
                var se = entities[i];
                var aid = se.action.entityId;
                var ae = ac.GetEntityWithId(aid);
                if (ae != null)
                {
                    ae.isEarlyUnlock = true;
                }
                else
                {
                    // A missing animation entity is not retried; the request is still destroyed
                    // below.
                    LogWarn($"Animation entity with id: {aid} not found.", nameof(Execute));
                }
                
                se.isDestroyed = true;
            }
        }
    }
}
