/*
 * Hint popup controller built on the shared popup base. Setup checks its dependencies and hands
 * the object manager plus the UI view's hint layer and inactive-window layer to the base. After
 * that, showing, hiding and asking whether a hint is open all go straight to the base popup
 * methods. CreateHint instantiates hint prefabs through the prefab controller under the inactive
 * layer. The controller owns the hint task factory and disposes it with itself.
 */
namespace Zalrelor.Sherlock.Game.Controller.Hint
{
    using System;
    using Zalrelor.Sherlock.Game.Component.Manager;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
    using Zalrelor.Sherlock.Game.Controller.Popup;
    using Zalrelor.Sherlock.Game.Controller.Prefab;
    using Zalrelor.Sherlock.Game.Controller.View.UI;
    using Zalrelor.Sherlock.Game.Model.Resources;
    using Zalrelor.Sherlock.Game.View.UI;
    using Zalrelor.Sherlock.Game.View.UI.Hint;
    using Zalrelor.Sherlock.Support.Attribute;
    using JetBrains.Annotations;
    using UnityEngine;

    public class HintController : PopupBaseController<IUIHint>, IHintController
    {
        [DisposeMode(DisposeModeType.Required)]
        private IHintTaskFactory _taskFactory;

        private IPrefabController _prefabController;

        /// <summary>
        /// Must finish before any show, hide or CreateHint call: the prefab controller and task
        /// factory are stored first, then the base gets its layers, then SetupComplete marks the
        /// controller ready.
        /// </summary>
        public void Setup(IUIController uiController, IPrefabController prefabController, IObjectManager objectManager, IHintTaskFactory taskFactory)
        {
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));
            if (prefabController == null)
                throw new ArgumentNullException(nameof(prefabController));
            if (taskFactory == null)
                throw new ArgumentNullException(nameof(taskFactory));

            var ui = uiController.uiView;
            // The view supplies both layers the base needs, so a missing view is rejected as a bad
            // uiController argument.
            if (ui == null)
                throw new ArgumentException("uiView is null", nameof(uiController));

            this._prefabController = prefabController;
            this._taskFactory = taskFactory;

            base.Setup(objectManager, ui.hintLayer, ui.inactiveWindowLayer);

            this.SetupComplete();
        }

        public void ShowHint(IUIHint hint)
        {
            base.Show(hint);
        }

        public void HideHint(IUIHint hint)
        {
            base.Hide(hint);
        }

        public bool IsHintShowed(IUIHint hint)
        {
            return base.IsPopupOpened(hint);
        }

        public THint CreateHint<THint>(IAsset hintAsset)
            where THint : class
        {
            if (hintAsset == null)
                throw new ArgumentNullException(nameof(hintAsset));

            // The parent layer is the inactive one that Setup passed to the base from the UI view,
            // not the hint layer.
            return this._prefabController.Instantiate<THint>(hintAsset, this._inActiveLayer);
        }

        protected override void DoManagedDispose()
        {
            this._prefabController = null;
            // The factory is disposed here because it is marked as a required dispose; the
            // null-conditional covers a controller disposed before Setup ran.
            this._taskFactory?.Dispose();
            this._taskFactory = null;
        }
        protected override LogSection defaultLogSection =>
            LogSection.Hint;
    }
}
