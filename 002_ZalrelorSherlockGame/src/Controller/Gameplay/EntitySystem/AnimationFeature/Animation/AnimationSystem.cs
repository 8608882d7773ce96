/*
 * Plays each requested animation and then retires its entity. The reactive system picks up
 * animation entities that are not Destroyed and wraps each animation in a PlayAnimationTask run by
 * a shared TaskHolder. It marks the entity Destroyed when the task reports back. The task carries
 * only the animation entity's id, so the completion handler looks the entity up again and copes
 * with it being gone. Errors go to the gameplay error handler except for MoveHint animations, and
 * game objects listed in DestroyOnAnimationComplete are destroyed through the object manager.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation
{
    public class AnimationSystem : ReactiveSystemBase<AnimationEntity>, IAnimationSystem
    {
        private IGameplayErrorHandler _gameplayErrorHandler;

        /// <summary>
        /// Owns every task started by Execute; it is interrupted in TearDown and disposed in
        /// Dispose.
        /// </summary>
        private TaskHolder _holder;
        private IObjectManager _objectManager;
        private AnimationContext _animationContext;

        public AnimationSystem(
            [NotNull] IObjectManager objectManager,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext,
            [NotNull] IGameplayErrorHandler gameplayErrorHandler)
            : base(animationContext ?? throw new ArgumentNullException(nameof(animationContext)))
        {
            // The view context is only checked, never stored.
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _gameplayErrorHandler = gameplayErrorHandler ?? throw new ArgumentNullException(nameof(gameplayErrorHandler));

            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));

            _holder = new TaskHolder();
        }

        public void Initialize()
        {
        }

        public void TearDown()
        {
            // The holder is null after Dispose, hence the conditional call.
            _holder?.Interrupt();
        }

        public void Dispose()
        {
            _holder?.Dispose();
            _holder = null;
            _objectManager = null;
            _animationContext = null;
            _gameplayErrorHandler = null;
        }

        protected override ICollector<AnimationEntity> GetTrigger(IContext<AnimationEntity> context)
        {
            return context.CreateCollector(
                AnimationMatcher.AllOf(AnimationMatcher.Animation).NoneOf(AnimationMatcher.Destroyed));
        }

        protected override bool Filter(AnimationEntity entity)
        {
            // Rechecks the trigger conditions, since an entity can lose its animation or be
            // destroyed between collection and Execute.
            return entity.hasAnimation && !entity.isDestroyed;
        }

        protected override void Execute(List<AnimationEntity> entities)
        {
            var holder = _holder;

            for (int i = 0, n = entities.Count; i < n; i++)
            {
                var entity = entities[i];
                var animationComponent = entity.animation;
                var animation = animationComponent.value;
                if (animation != null)
                {
                    // Each entity gets its own task, and its id is passed so the callback can find
                    // the entity again.
                    holder.Execute(new PlayAnimationTask(
                        animation, animationComponent.id, entity.GetId()), OnAnimationComplete);
                }
                else
                {
                    // A request without an animation is dropped at once by destroying its entity,
                    // so it never reaches the task holder.
                    entity.isDestroyed = true;
                    LogWarn($"Empty animation request: {entity}", "Execute");
                }
            }
        }

        /// <summary>
        /// Runs once for each finished task. A null result does nothing, and a task of another type
        /// only has its error handled.
        /// </summary>
        private void OnAnimationComplete(ITaskResult<ITask<object>, object> res)
        {
            IError error = null;
            AnimationEntity animationEntity = null;
            if (res != null)
            {
                var task = res.task as PlayAnimationTask;
                error = res.error;
                if (task != null)
                {
                    int animationEntityId = task.animationEntityId;
                    // Null when the entity has already left the context while the animation
                    // played.
                    animationEntity = _animationContext.GetEntityWithId(animationEntityId);
                }
            }

            if (error != null)
            {
                // Falls back to the enum's zero value when the entity is gone.
                AnimationId animationId = animationEntity?.animation.id ?? 0;
                if (animationId != AnimationId.MoveHint)
                {
                    _gameplayErrorHandler?.HandleError(error);
                }
            }

            // Удаляем анимацию
            if (animationEntity != null)
            {
                var objectsToDestroy = animationEntity.hasDestroyOnAnimationComplete
                    ? animationEntity.destroyOnAnimationComplete.gameObjects
                    : null;
                if (objectsToDestroy != null && objectsToDestroy.Length > 0)
                {
                    // Destroys only the objects attached through DestroyOnAnimationComplete, and
                    // only when that array is non-empty.
                    _objectManager.Destroy(objectsToDestroy);
                }

                // Destroyed entities leave groups that exclude Destroyed, such as the one
                // AnimationLockSystem checks before unlocking shared ids.
                animationEntity.isDestroyed = true;
            }
        }
    }

    /// <summary>
    /// Runs one IAnimation as a child task, so its completion and errors reach the holder's
    /// callback. It keeps the entity id that callback needs and the animation id used for error
    /// tracing.
    /// </summary>
    public class PlayAnimationTask : GameTaskBase
    {
        private readonly AnimationId _animationId;
        private readonly int _animationEntityId;

        private IAnimation _animation;

        public PlayAnimationTask([NotNull] IAnimation animation, AnimationId animationId, int animationEntityId)
        {
            _animation = animation ?? throw new ArgumentNullException(nameof(animation));
            _animationId = animationId;
            _animationEntityId = animationEntityId;
        }

        public int animationEntityId
        {
            get { return _animationEntityId; }
        }

        protected override void DoExecute()
        {
            ExecuteChildTask(_animation, null);
        }

        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _animation = null;
        }

        protected override void OnChildTaskComplete(ITaskResult<ITask<object>, object> childResult)
        {
            // A child result that arrives outside the working phase is ignored; only during that
            // phase does it become this task's result.
            if (!isWorkingPhase)
            {
                return;
            }

            CompleteByChild(childResult);
        }

        /// <summary>
        /// Stops tracing errors with code 1 for MoveHint and HintDelay animations, and keeps the
        /// base decision in every other case. Example: code 1 with MoveHint gives false, while code
        /// 1 with Appear or code 2 with MoveHint returns whatever the base returns.
        /// </summary>
        protected override bool ShouldTraceError(IError error)
        {
            return base.ShouldTraceError(error) &&
                   (error.code != 1 ||
                   (_animationId != AnimationId.MoveHint && _animationId != AnimationId.HintDelay));
        }
    }
}
