/*
 * Applies one sorting layer to one game object through the object manager and succeeds within the
 * same DoExecute call, with no waiting. Setup must provide the target and layer first; otherwise
 * CheckIsSetupCompletedOrFail fails the task. Interruption has nothing to stop because the work is
 * synchronous.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    using Animation = Zalrelor.Sherlock.Game.View.Animation.Animation;

    public class SetSortingLayerTask : Animation
    {
        private IGameObject _target;
        private SortingLayer _sortingLayer;
        private IObjectManager _objectManager;
        
        public SetSortingLayerTask([NotNull] IObjectManager objectManager)
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
        }

        /// <summary>
        /// Target must be non-null; the layer is stored as given and applied only when the task
        /// executes.
        /// </summary>
        public void Setup([NotNull] IGameObject target, SortingLayer sortingLayer)
        {
            _target = target ?? throw new ArgumentNullException(nameof(target));
            _sortingLayer = sortingLayer;
            
            SetupComplete();
        }
        
        #region Выполнение

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;
            
            _objectManager.SetSortingLayer(_target, _sortingLayer);
            
            Succeed();
        }

        protected override void DoInterrupt()
        {
        }

        #endregion

        #region DoManagedDispose

        /// <summary>
        /// Drops references so the target and manager are not held after disposal.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _target = null;
            _objectManager = null;
        }
        
        #endregion
    }
}
