using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Panel.Dialog;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
    /// <summary>
    /// Groups the background, dialog panel and both UI layers of a location.
    /// </summary>
    public class LocationScreenView : GroupView, ILocationScreenView
    {
        [SerializeField]
        private ViewField _background = new ViewField();
        
        [SerializeField]
        private DialogPanelViewField _dialogPanel = new DialogPanelViewField();

        [SerializeField]
        private LocationScreenUIViewField _uiView = new LocationScreenUIViewField();

        [SerializeField]
        private GameScreenUIViewField _gameUiView = new GameScreenUIViewField();
        
        #region ILocationScreenView implementation
        public IGameScreenUIView gameUiView
        {
            get => _gameUiView?.value;
            // Unlike the screen UI view, these setters never create a wrapper; if the field was
            // cleared by disposal the assignment is silently dropped.
            set
            {
                if (_gameUiView != null)
                {
                    _gameUiView.value = value;
                }
            }
        }

        public IDialogPanelView dialogPanel
        {
            get => _dialogPanel?.value;
            set
            {
                if (_dialogPanel != null)
                {
                    _dialogPanel.value = value;
                }
            }
        }

        public IView background
        {
            get => _background?.value;
            set
            {
                if (_background != null)
                {
                    _background.value = value;
                }
            }
        }

        public ILocationScreenUIView uiView
        {
            get => _uiView?.value;
            set
            {
                if (_uiView != null)
                {
                    _uiView.value = value;
                }
            }
        }
        #endregion
        
        public override string
            ToString()
            => $"{nameof(LocationScreenView)}{{name={name}}}";

        /// <summary>
        /// Fields are nulled after disposal, so later property reads return null instead of a
        /// disposed view.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            _dialogPanel?.Dispose();
            _dialogPanel = null;
            
            _background?.Dispose();
            _background = null;

            _uiView?.Dispose();
            _uiView = null;

            _gameUiView?.Dispose();
            _gameUiView = null;
        }
    }
    
    [Serializable]
    public class LocationScreenViewField : SerializableField<LocationScreenView, ILocationScreenView>
    {
    }
}
