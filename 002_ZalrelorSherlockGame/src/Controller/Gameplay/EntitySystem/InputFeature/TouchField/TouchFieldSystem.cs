/*
 * Copies the touch area carried by TouchField input entities into the field's box collider and
 * consumes those entities.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.TouchField
{
    using System;
    using System.Collections.Generic;
    using Zalrelor.Sherlock.Game.Component.Physics;
    using Entitas;
    using JetBrains.Annotations;
    
    public class TouchFieldSystem : ReactiveSystem<InputEntity>, ITouchFieldSystem
    {
        private IBoxCollider2D _fieldCollider;

        public TouchFieldSystem([NotNull] IBoxCollider2D fieldCollider, [NotNull] InputContext inputContext)
            : base(inputContext)
        {
            if (fieldCollider == null)
            {
                throw new ArgumentNullException(nameof(fieldCollider));
            }

            _fieldCollider = fieldCollider;
        }

        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.TouchField.Added());
        }

        protected override bool Filter(InputEntity entity)
        {
            return entity.hasTouchField;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            // When several TouchField entities arrive in one pass, only the last one's size and
            // offset are applied; indexing total-1 needs the list to be non-empty.
            var total = entities.Count;

            var touchFieldComponent = entities[total-1].touchField;
            _fieldCollider.colliderSize = touchFieldComponent.size;
            _fieldCollider.colliderOffset = touchFieldComponent.offset;

            // Every collected entity is destroyed, including those whose values were not applied,
            // so each request is handled once.
            for (var i = 0; i < total; i++)
            {
                entities[i].Destroy();
            }
        }
    }
}
