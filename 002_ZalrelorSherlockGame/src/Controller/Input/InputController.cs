/*
 * Routes mouse input from a view to subscribers and lets several owners switch two kinds of input
 * off and on independently. Setup attaches the controller's handlers to the view's down, up and
 * click events, and each handler forwards to the public events only while location input is
 * enabled. Location input is a field of this class, while event input is a flag on the view. Both
 * kinds are switched through one lazily created holder keyed by a private object per kind. Input
 * goes off when the first owner captures that key and comes back on once no owner holds it.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Input;
using Zalrelor.UnityCoreLib.Core.Holder;
using UnityEngine;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Support.Attribute;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Input
{
    public class InputController : Controller, IInputController
    {
        public OnMouseButtonActionHandler onMouseDown
        {
            get { return _onMouseDown; }
            set { _onMouseDown = value; }
        }

        public OnMouseButtonActionHandler onMouseUp
        {
            get { return _onMouseUp; }
            set { _onMouseUp = value; }
        }

        public OnMouseButtonActionHandler onMouseClick
        {
            get { return _onMouseClick; }
            set { _onMouseClick = value; }
        }

        public bool enabled => _enabled;

        /// <summary>
        /// Reads as false when no view is set, as before Setup or after dispose.
        /// </summary>
        public bool isEventInputEnabled => _view?.isEventInputEnabled ?? false;

        protected override LogSection defaultLogSection => LogSection.Input;

        private IInputView _view;
        [DisposeMode(DisposeModeType.Required)]
        IHolderByOwner _inputHolder;
        private event OnMouseButtonActionHandler _onMouseDown;
        private event OnMouseButtonActionHandler _onMouseUp;
        private event OnMouseButtonActionHandler _onMouseClick;
        /// <summary>
        /// These objects serve as capture keys in the holder, one per input kind, so disabling one
        /// kind never touches the other.
        /// </summary>
        private readonly object _eventInputLock = new object();
        private readonly object _locationInputLock = new object();
        private bool _enabled = true;
        private ISceneViewController _sceneViewController;

        public void Setup(IInputView inputView, ISceneViewController sceneViewController)
        {
            if (inputView == null)
                throw new ArgumentNullException(nameof(inputView));

            if (sceneViewController == null)
                throw new ArgumentNullException(nameof(sceneViewController));

            _sceneViewController = sceneViewController;

            // The controller's handlers are attached before the view's own Setup runs, and
            // SetupComplete is reached only if both steps finish without throwing.
            SetView(inputView);
            inputView.Setup(_sceneViewController);

            SetupComplete();
        }

        public void DisableInteraction(object holder)
        {
            if (holder == null)
                throw new ArgumentNullException(nameof(holder));

            // The reason is empty. Because callerName is not passed, the trace line names this
            // method rather than whoever called it.
            DisableInteraction(_locationInputLock, holder, SetLocationInputInteraction, string.Empty);
        }

        public void EnableInteraction(object holder)
        {
            if (holder == null)
                throw new ArgumentNullException(nameof(holder));

            EnableInteraction(_locationInputLock, holder, SetLocationInputInteraction, string.Empty);
        }

        /// <summary>
        /// The caller's member name is passed through, so the trace names the code outside this
        /// class that asked for the change.
        /// </summary>
        public void DisableEventInputInteraction(object owner, string reason, [CallerMemberName] string callerName = null)
            => DisableInteraction(_eventInputLock, owner, SetEventInputInteraction, reason, callerName);

        public void EnableEventInputInteraction(object owner, string reason, [CallerMemberName] string callerName = null)
            => EnableInteraction(_eventInputLock, owner, SetEventInputInteraction, reason, callerName);

        protected override void DoManagedDispose()
        {
            // SetView(null) detaches the three handlers, so the view no longer calls into a
            // disposed controller.
            if (_view != null)
                SetView(null);

            if (_inputHolder != null)
            {
                _inputHolder.Dispose();
                _inputHolder = null;
            }

            _sceneViewController = null;
        }

        private void SetView(IInputView view)
        {
            // Setting the same view again does nothing, which keeps the handlers from being
            // subscribed twice.
            if (_view != view)
            {
                if (_view != null)
                {
                    _view.onMouseClick -= OnMouseClickHandler;
                    _view.onMouseDown -= OnMouseDownHandler;
                    _view.onMouseUp -= OnMouseUpHandler;
                }

                _view = view;

                if (view != null)
                {
                    _view.onMouseClick += OnMouseClickHandler;
                    _view.onMouseDown += OnMouseDownHandler;
                    _view.onMouseUp += OnMouseUpHandler;
                }
            }
        }

        private void OnMouseUpHandler(Vector3 position, Vector3 screenPosition, IView viewUnderMouse)
        {
            // Mouse-up is dropped while location input is disabled, and ?. skips the call when
            // nothing is subscribed.
            if (_enabled)
                _onMouseUp?.Invoke(position, screenPosition, viewUnderMouse);
        }

        private void OnMouseDownHandler(Vector3 position, Vector3 screenPosition, IView viewUnderMouse)
        {
            if (_enabled)
                _onMouseDown?.Invoke(position, screenPosition, viewUnderMouse);
        }

        private void OnMouseClickHandler(Vector3 position, Vector3 screenPosition, IView viewUnderMouse)
        {
            if (_enabled)
                _onMouseClick?.Invoke(position, screenPosition, viewUnderMouse);
        }

        private IHolderByOwner GetInputHolder()
        {
            if (_inputHolder == null)
                _inputHolder = new HolderByOwner();

            return _inputHolder;
        }

        private void DisableInteraction(object target, object owner, System.Action<bool> setAction, string reason,
                                        [CallerMemberName] string callerName = null)
        {
            Trace($"{callerName} - DisableInteraction: {reason}");

            var holder = GetInputHolder();
            // This is read before Capture so that the state is switched only on the first capture
            // of the key. Example: owner A disables while the key is free, so input goes off.
            // Owner B then disables, and nothing more is called because the key was already held.
            bool wasCaptured = holder.IsCaptured(target);

            holder.Capture(target, owner);

            if (!wasCaptured)
                setAction(false);
        }

        private void EnableInteraction(object target, object owner, System.Action<bool> setAction, string reason,
                                       [CallerMemberName] string callerName = null)
        {
            Trace($"{callerName} - EnableInteraction: {reason}");

            var holder = GetInputHolder();

            // An owner that never captured the key releases nothing. Continuing the example: A
            // enables and is released, but B still holds the key, so input stays off. Only when B
            // enables does no holder remain, and setAction(true) runs.
            if (holder.IsCaptured(target, owner))
            {
                holder.Release(target, owner);

                if (!holder.IsCaptured(target))
                    setAction(true);
            }
        }

        private void SetLocationInputInteraction(bool value)
        {
            _enabled = value;
        }

        private void SetEventInputInteraction(bool value)
        {
            // Without a view the flag is not set, though the holder still records the capture or
            // release.
            if (_view != null)
                _view.isEventInputEnabled = value;
        }
    }
}
