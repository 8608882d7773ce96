/*
 * Runs one cleanup routine, DoExecute, in two situations. It runs whenever the collector from the
 * subclass's GetTrigger yields entities. It also runs at teardown for every entity still in the
 * group built from tearDownMatcher. The reused _buffer holds the teardown snapshot, so no list is
 * allocated per call.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public abstract class RemoveSystemBase<TEntity> : ReactiveSystemBase<TEntity>, ITearDownSystem
        where TEntity : class, IEntity
    {
        private List<TEntity> _buffer;
        private IGroup<TEntity> _tearDownGroup;

        protected RemoveSystemBase([NotNull] IContext<TEntity> context, [NotNull] IMatcher<TEntity> tearDownMatcher)
            : base(context ?? throw new ArgumentNullException(nameof(context)))
        {
            if (tearDownMatcher == null)
                throw new ArgumentNullException(nameof(tearDownMatcher));

            _buffer = new List<TEntity>();
            _tearDownGroup = context.GetGroup(tearDownMatcher);
        }

        /// <summary>
        /// TearDown calls this only when the group returned at least one entity.
        /// </summary>
        protected abstract void DoExecute([NotNull] [NotEmpty] IReadOnlyList<TEntity> entities);

        public void TearDown()
        {
            var buffer = _buffer;
            // GetEntities fills the passed buffer with the group's current members and returns it.
            // The buffer is cleared afterwards so it keeps no entity references after teardown.
            var tearDownEntities = _tearDownGroup.GetEntities(buffer);
            if (tearDownEntities.Count > 0)
            {
                DoExecute(tearDownEntities);
                buffer.Clear();
            }
        }

        protected override void Execute(List<TEntity> entities)
        {
            DoExecute(entities);
        }
    }
}
