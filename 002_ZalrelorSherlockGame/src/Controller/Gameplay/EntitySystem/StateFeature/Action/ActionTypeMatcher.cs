/*
 * Matches state entities that pass an inner matcher and whose Action component has a given type.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Action
{
    using System;
    using System.ComponentModel;
    using Component.StateFeature.Action;
    using Entitas;
    
    public class ActionTypeMatcher: IMatcher<StateEntity>
    {
        private readonly ActionType _actionType;
        private readonly IMatcher<StateEntity> _matcher;

        public ActionTypeMatcher(ActionType actionType, IMatcher<StateEntity> matcher = null)
        {
            // Undefined enum values and ActionType.None are rejected up front.
            if (!Enum.IsDefined(typeof(ActionType), actionType) || actionType == ActionType.None)
            {
                throw new InvalidEnumArgumentException(nameof(actionType), (int)actionType, typeof(ActionType));
            }
            
            _actionType = actionType;
            _matcher = matcher ?? StateMatcher.AllOf(StateMatcher.Action);
        }

        /// <summary>
        /// Only the inner matcher's component indices are exposed, so groups and collectors index
        /// on components alone and the type test runs in Matches.
        /// </summary>
        public int[] indices => _matcher.indices;

        public bool Matches(StateEntity entity)
        {
            return _matcher.Matches(entity) && entity.action.type == _actionType;
        }
    }    
}
