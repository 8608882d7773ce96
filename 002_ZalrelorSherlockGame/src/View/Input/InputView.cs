using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Input
{
    /// <summary>
    /// Mouse input over the scene: reports presses, releases and clicks of the left button with the
    /// world point, the screen point and the scene view under the pointer.
    /// </summary>
    public class InputView : View, IInputView
    {
        private const int MOUSE_BUTTON = 0;

        private ISceneViewController _sceneViewController;
        private bool _isEventInputEnabled = true;

        /// <summary>
        /// Set on a press and cleared on the release; a release over the same view is a click.
        /// </summary>
        private bool _isPressed;
        private IView _pressedView;

        public bool isEventInputEnabled
        {
            get => _isEventInputEnabled;
            set
            {
                _isEventInputEnabled = value;
                // A press that started before input was turned off never becomes a click.
                if (!value)
                {
                    _isPressed = false;
                    _pressedView = null;
                }
            }
        }

        public OnMouseButtonActionHandler onMouseDown { get; set; }
        public OnMouseButtonActionHandler onMouseUp { get; set; }
        public OnMouseButtonActionHandler onMouseClick { get; set; }

        public void Setup(ISceneViewController sceneViewController)
        {
            _sceneViewController = sceneViewController ?? throw new ArgumentNullException(nameof(sceneViewController));
        }

        public override string ToString()
        {
            return $"InputView{{name={name}}}";
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _sceneViewController = null;
            _pressedView = null;
            onMouseDown = null;
            onMouseUp = null;
            onMouseClick = null;
        }

        private void Update()
        {
            if (!_isEventInputEnabled || _sceneViewController == null)
                return;

            if (UnityEngine.Input.GetMouseButtonDown(MOUSE_BUTTON) && GetPointer(out var position, out var screenPosition, out var view))
            {
                _isPressed = true;
                _pressedView = view;
                onMouseDown?.Invoke(position, screenPosition, view);
            }

            if (UnityEngine.Input.GetMouseButtonUp(MOUSE_BUTTON) && GetPointer(out position, out screenPosition, out view))
            {
                var isClick = _isPressed && ReferenceEquals(_pressedView, view);
                _isPressed = false;
                _pressedView = null;

                onMouseUp?.Invoke(position, screenPosition, view);
                if (isClick)
                    onMouseClick?.Invoke(position, screenPosition, view);
            }
        }

        /// <summary>
        /// False while the scene has no camera. The view under the pointer is the one that owns
        /// the 2D collider at the world point, or null.
        /// </summary>
        private bool GetPointer(out Vector3 position, out Vector3 screenPosition, out IView view)
        {
            var camera = _sceneViewController.view?.locationCamera;
            screenPosition = UnityEngine.Input.mousePosition;

            if (camera == null)
            {
                position = Vector3.zero;
                view = null;
                return false;
            }

            position = camera.ScreenToWorldPoint(screenPosition);

            var collider = Physics2D.OverlapPoint(position);
            view = collider != null ? collider.GetComponentInParent<IView>() : null;

            return true;
        }
    }
}
