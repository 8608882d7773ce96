/*
 * Shows the list of level goals in the level-goals popup. A caller supplies a renderer factory
 * through goalRendererFactory and passes the goals model to SetGoals, and both are forwarded to
 * the serialized data group. The window also exposes its animation handles.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Window.Goals;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals
{
    public class UILevelGoalsWindow : UIWindow<object>, IUILevelGoalsWindow
    {
        [SerializeField] LevelGoalsWindowGroupField _goalDataGroupView = null;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private LevelGoalsWindowAnimationComponents _animationComponents = default;

        public override SherlockWindow window => SherlockWindow.LevelGoalsPopup;

        public ILevelGoalsWindowAnimationComponents animationComponents => this._animationComponents;

        public IDataRendererFactory<IGoal> goalRendererFactory
        {
            // This property is write-only. When no group field is assigned, the factory is
            // silently dropped.
            set => _goalDataGroupView?.value.SetDataRendererFactory(value);
        }
        private ILevelGoalsWindowDataGroup goalDataGroup => this._goalDataGroupView?.value;

        public override string ToString() => $"{nameof(UILevelGoalsWindow)}{{name={name}}}";

        /// <summary>
        /// Binds the goal list as the group's data provider. If there is no group, this does
        /// nothing.
        /// </summary>
        public void SetGoals(IModelList<IGoal> goals)
        {
            this.goalDataGroup?.SetDataProvider(goals);
        }

        protected override void DoManagedDispose()
        {
            this._goalDataGroupView?.Dispose();
            this._goalDataGroupView = null;
            this._animationComponents?.Dispose();
            this._animationComponents = null;
        }

        /// <summary>
        /// Left empty because the window keeps no per-opening state of its own. The goal provider
        /// stays on the group until SetGoals runs again.
        /// </summary>
        protected override void DoClearOnClosed()
        {
        }
    }
}
