/*
 * Drives the in-game panel that shows the remaining move count and the level number, and hosts two
 * data groups that render the level goals and the booster inventory. Setup binds both lists, the
 * goal context and the starting numbers. Renderer factories and the booster context arrive through
 * separate setters. Later changes go through moveCount and levelNum, which keep the number and
 * mirror it into the labels. Other code asks the panel for anchor positions, the moves label,
 * booster highlight areas and goal views.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.UI.Text;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    public class UIGamePanel : UIComponent, IUIGamePanel
    {
        /// <summary>
        /// Each returns null while its serialized field is unassigned or disposed, so the members
        /// below check for null before use.
        /// </summary>
        public IUIText moveCountDisplay => _moveCountDisplay?.value;
        public IUIText levelDisplay => _levelDisplay?.value;
        public IGamePanelGoalDataGroup goalDataGroup => _goalDataGroupView?.value;
        public IGamePanelBoosterDataGroup boosterDataGroup => _boosterDataGroupView?.value;

        public int moveCount
        {
            get => _moveCount;
            // Stores the value first, then mirrors it into the label if one is present. With no
            // label the number is still kept, and setting 12 shows the text 12.
            set
            {
                _moveCount = value;

                var countDisplay = moveCountDisplay;
                if (countDisplay != null)
                    countDisplay.text = _moveCount.ToString();
            }
        }

        public int levelNum
        {
            get => _levelNum;
            set
            {
                _levelNum = value;
                
                var levelTextDisplay = levelDisplay;
                if (levelTextDisplay != null)
                    levelTextDisplay.text = _levelNum.ToString();
            }
        }

        [SerializeField] private UITextMeshProField _levelDisplay;

        [SerializeField] private UITextMeshProField _moveCountDisplay;

        [SerializeField] private GamePanelGoalDataGroupField _goalDataGroupView;

        [SerializeField] private GamePanelBoosterDataGroupField _boosterDataGroupView;
        
        [SerializeField] private Transform _emitBonusMovesPosition;
        
        [SerializeField] private Transform _boosterMovesApplyPosition;

        private int _moveCount;

        private int _levelNum;

        /// <summary>
        /// Factories and the booster context are not part of Setup. These methods forward them to
        /// the data groups and silently do nothing when a group is missing.
        /// </summary>
        public void SetBoosterRendererFactory(IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> value) =>
            boosterDataGroup?.SetDataRendererFactory(value);

        public void SetGoalRendererFactory(IDataRendererFactory<IGoal> value)
        {
            goalDataGroup?.SetDataRendererFactory(value);
        }

        public void SetBoosterRendererContext(IBoosterContext context)
        {
            boosterDataGroup?.SetContext(context);
        }

        public void Setup(IModelList<IGoal> goals, IModelList<IInventoryItem<BoosterType, IBoosterProduct>> boosters, IGoalRendererContext goalRendererContext,
            int moves, int levelNumber)
        {
            // Both lists are checked before any state changes. The goal context is assigned ahead
            // of the goal provider, and the booster context is left to SetBoosterRendererContext.
            if (goals == null) throw new ArgumentNullException(nameof(goals));
            if (boosters == null) throw new ArgumentNullException(nameof(boosters));
            goalDataGroup?.SetContext(goalRendererContext);
            goalDataGroup?.SetDataProvider(goals);
            boosterDataGroup?.SetDataProvider(boosters);
            moveCount = moves;
            levelNum = levelNumber;
        }

        /// <summary>
        /// Falls back to the world origin when the anchor is unassigned or destroyed, since Unity's
        /// overloaded null check treats both as null.
        /// </summary>
        public Vector3 GetBonusMovesActivationEmitPosition()
        {
            var target = _emitBonusMovesPosition;
            return target != null ? target.position : Vector3.zero;
        }

        public Vector3 GetApplyBoosterMovesPoint()
        {
            var target = _boosterMovesApplyPosition;
            return target != null ? target.position : Vector3.zero;
        }

        public GameObject GetMovesLabel()
        {
            var target = _moveCountDisplay?.target;
            return target != null ? target.gameObject : null;
        }

        /// <summary>
        /// When no renderer is found, or the renderer is not an IBoosterView, the result keeps an
        /// empty Rect and a corner radius of -1.
        /// </summary>
        public FillCoverHole GetBoosterHighlightRect(IInventoryItem<BoosterType, IBoosterProduct> value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var view = boosterDataGroup?.GetRenderer(value) as IBoosterView;

            var cornerRadius = -1f;
            var rect = new Rect();
            if (view != null)
            {
                cornerRadius = view.cornersRadius;
                rect = view.GetHighlightRect();
            }


            return new FillCoverHole(rect, false, cornerRadius);
        }

        /// <summary>
        /// Looks up the goal renderer by its index in the goal list. Returns null when the group is
        /// missing or the renderer is not an IUIGoalRenderer.
        /// </summary>
        public IUIGoalRenderer GetGoalView(int goalIndex)
        {
            return goalDataGroup?.GetRenderer(goalIndex) as IUIGoalRenderer;
        }

        #region Overrides of Object

        public override string ToString() => $"{nameof(UIGamePanel)}{{}}";

        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion

        #region Overrides of UIComponent

        /// <summary>
        /// Disposes and drops each serialized part, then zeroes the counters through their backing
        /// fields.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _levelDisplay?.Dispose();
            _levelDisplay = null;
            _moveCountDisplay?.Dispose();
            _moveCountDisplay = null;
            _goalDataGroupView?.Dispose();
            _goalDataGroupView = null;
            _boosterDataGroupView?.Dispose();
            _boosterDataGroupView = null;
            _levelNum = 0;
            _moveCount = 0;
        }

        #endregion
    }

    [Serializable]
    public class UIGamePanelField : SerializableField<UIGamePanel, IUIGamePanel> {}
}
