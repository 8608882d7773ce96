/*
 * Screen view that exposes four serialized child views (settings button, settings panel,
 * accumulative bonus, game panel) through their interfaces and releases them on dispose. Each
 * serialized field wraps a concrete component, and each property returns that field's value, or
 * null when the field itself is null. GameScreenUIViewField lets other components keep a
 * serialized reference to this view typed by its interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
    public class GameScreenUIView : UIComponentView, IGameScreenUIView
    {
		#region Private fields

        [SerializeField]
        private UIButtonField _settingsButton;

        [SerializeField]
        private UISettingsPanelField _settingsPanel;

        [SerializeField]
		private UIAccumulativeBonusField _accumulativeBonusView;

        [SerializeField]
		private UIGamePanelField _gamePanelView;

        #endregion

		#region Public properties

        public IUIButton settingsButton
        {
            // The null-conditional returns null instead of throwing when the field was never
            // assigned or has already been cleared by DoManagedDispose.
            get { return _settingsButton?.value; }
        }

        public IUISettingsPanel settingsPanel
        {
            get { return _settingsPanel?.value; }
        }

        public IUIAccumulativeBonus accumulativeBonusView
        {
            get { return _accumulativeBonusView?.value; }
        }

        public IUIGamePanel gamePanelView
        {
            get { return _gamePanelView?.value; }
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            return $"{nameof(GameScreenUIView)}{{name={name}}}";
        }
        
        /// <summary>
        /// Base disposal runs first. Each child field is then disposed and nulled, so every
        /// property returns null afterwards.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            _settingsButton?.Dispose();
            _settingsButton = null;
            
            _settingsPanel?.Dispose();
            _settingsPanel = null;
            
            _accumulativeBonusView?.Dispose();
            _accumulativeBonusView = null;
            
            _gamePanelView?.Dispose();
            _gamePanelView = null;
        }
        #endregion
    }

    [Serializable]
    public class GameScreenUIViewField : SerializableField<GameScreenUIView, IGameScreenUIView>
    {
    }
}
