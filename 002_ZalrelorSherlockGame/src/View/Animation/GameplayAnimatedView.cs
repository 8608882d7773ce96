/*
 * Animated view that forwards manual skeleton updates and relays Spine animation events to
 * subscribers. When a director is about to play, WillPlay installs this view as that director's
 * event dispatcher. The director then calls DispatchEvent, which passes the event id to every
 * registered listener. Listeners are added and removed with AddEventListener and
 * RemoveEventListener. DoManagedDispose detaches the view from the director and releases the
 * listener list.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Exception;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    public class GameplayAnimatedView : AnimatedView, IGameplayAnimatedView
    {
        [SerializeField]
        private ManualUpdateAnimationField _manualUpdateAnimation;

        /// <summary>
        /// Holds the id being dispatched only for the duration of one DispatchEvent call, so
        /// DoEventDispatch can pass it to each listener.
        /// </summary>
        private string _eventId;

        private InvocationList<Action<string>> _eventInvocationList;

        /// <summary>
        /// Creates the serialized field on demand, so a view built in code without an inspector
        /// value can still receive an animation.
        /// </summary>
        public void SetManualUpdateAnimation(IManualUpdateAnimation manualUpdateAnimation)
        {
            if (_manualUpdateAnimation == null)
            {
                _manualUpdateAnimation = new ManualUpdateAnimationField();
            }

            _manualUpdateAnimation.value = manualUpdateAnimation;
        }

        public void ScheduleUpdate(float deltaTimeSeconds)
        {
            // Does nothing when no manual-update animation is assigned.
            _manualUpdateAnimation?.value?.ScheduleUpdate(deltaTimeSeconds);
        }

        public void AddEventListener(Action<string> listener)
        {
            if (listener != null)
            {
                // The list is created on first subscription; null listeners are dropped silently
                // rather than stored.
                if (_eventInvocationList == null)
                {
                    _eventInvocationList = new InvocationList<Action<string>>();
                }

                _eventInvocationList.Add(listener);
            }
        }

        public void RemoveEventListener(Action<string> listener)
        {
            if (listener != null)
            {
                _eventInvocationList?.Remove(listener);
            }
        }

        void ISpineEventDispatcher.DispatchEvent(string eventId)
        {
            if (string.IsNullOrEmpty(eventId))
            {
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);
            }

            _eventId = eventId;
            _eventInvocationList?.Invoke(DoEventDispatch);
            _eventId = null;
        }

        protected override void WillPlay(ISpineDirector director)
        {
            base.WillPlay(director);

            // A different dispatcher that is already set is replaced anyway; the warning only
            // records it.
            if (director.eventDispatcher != null && director.eventDispatcher != this)
            {
                LogUtil.Warn("Attempt to replace direct event dispatcher.", nameof(GameplayAnimatedView), "WillPlay");
            }

            director.eventDispatcher = this;
        }

        protected override void DoManagedDispose()
        {
            if (_spineDirector != null)
            {
                _spineDirector.eventDispatcher = null;
            }

            _eventInvocationList?.Dispose();
            _eventInvocationList = null;
            _eventId = null;
            base.DoManagedDispose();
        }

        /// <summary>
        /// Called by the invocation list once per listener, and reads the id stored by
        /// DispatchEvent.
        /// </summary>
        private void DoEventDispatch(Action<string> listener)
        {
            listener(_eventId);
        }
    }
}
