/*
 * Animation task that finishes when a dispatcher raises a given event id. Execution subscribes to
 * the dispatcher, and a matching id makes the task succeed. OnComplete removes the subscription;
 * other ids are ignored.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Анимация, которая ожидает срабатывания события.
    /// </summary>
    public class WaitForEventAnimation : Animation
    {
        private string _eventId;
        private IAnimationEventDispatcher _eventDispatcher;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="eventDispatcher">Провайдер событий анимации.</param>
        /// <param name="eventId">Идентификатор события.</param>
        public WaitForEventAnimation([NotNull]IAnimationEventDispatcher eventDispatcher, [NotNull, NotEmpty]string eventId)
        {
            if (eventDispatcher == null)
            {
                throw new System.ArgumentNullException(nameof(eventDispatcher));
            }

            if (string.IsNullOrEmpty(eventId))
            {
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);
            }

            // Ids are matched with ordinal string equality in OnAnimationEvent, so case matters.
            _eventId = eventId;
            _eventDispatcher = eventDispatcher;
        }

        protected override void DoExecute()
        {
            _eventDispatcher.AddEventListener(OnAnimationEvent);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void OnComplete()
        {
            // Unsubscribes before the base completion logic runs, so no further events reach this
            // task.
            _eventDispatcher.RemoveEventListener(OnAnimationEvent);
            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            _eventId = null;
            _eventDispatcher = null;
        }

        private void OnAnimationEvent(string eventId)
        {
            // An empty id from the dispatcher throws here rather than being ignored.
            if (string.IsNullOrEmpty(eventId))
            {
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);
            }

            if (eventId == _eventId)
            {
                Succeed();
            }
        }
    }
}
