using System;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Анимация, которая сообщает слушателям о своих событиях.
    /// </summary>
    public abstract class EventAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation, IGameplayAnimatedViewAnimation
    {
        private InvocationList<Action<string>> _eventInvocationList;
        private string _eventId;

        /// <summary>
        /// Null listeners are ignored; the list is created on the first add.
        /// </summary>
        public void AddEventListener(Action<string> listener)
        {
            if (listener == null) return;

            if (_eventInvocationList == null)
                _eventInvocationList = new InvocationList<Action<string>>();

            _eventInvocationList.Add(listener);
        }

        public void RemoveEventListener(Action<string> listener)
        {
            if (listener == null) return;

            _eventInvocationList?.Remove(listener);
        }

        /// <summary>
        /// Passes the event to every listener added so far.
        /// </summary>
        protected void DispatchEvent(string eventId)
        {
            if (string.IsNullOrEmpty(eventId))
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);

            _eventId = eventId;
            _eventInvocationList?.Invoke(DoEventDispatch);
            _eventId = null;
        }

        protected override void WillDispose()
        {
            base.WillDispose();

            _eventInvocationList?.Dispose();
            _eventInvocationList = null;
        }

        private void DoEventDispatch(Action<string> listener)
        {
            listener(_eventId);
        }
    }
}
