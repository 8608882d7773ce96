/*
 * Scene root view that wraps the IsoTools world component and answers lookups of views and entity
 * behaviours through a cached entity finder. The finder is created lazily unless one is injected
 * with SetEntityFinder. Setup initialises that cache, and ViewAdded adds later views to it.
 * GetPersistentEntities returns the finder's persistent entities plus the location camera. When
 * the object is re-enabled after being disabled, the next LateUpdate forces one iso sorting pass.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.ViewFinder;
using Zalrelor.Sherlock.Support.Attribute;
using IsoTools;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Scene
{
    [ExcludeFromCodeCoverage]
    public class SceneView : View, ISceneView
    {
        [SerializeField]
        private LocationCameraBehaviourField _locationCamera;

        private IIsoWorld _world;

        [DisposeMode(DisposeModeType.Required)]
        private ICachedEntityFinder _entityFinder;

        [ExcludeFromCodeCoverage]
        private ICachedEntityFinder entityFinder => _entityFinder = _entityFinder != null ? _entityFinder : new CachedEntityFinder();

        public IIsoWorld world
        {
            get
            {
                // While the GameObject has no IsoWorld component, the wrapper is not created, this
                // is retried on each access, and the getter returns null.
                if (_world == null)
                {
                    var isoWorld = GetComponent<IsoTools.IsoWorld>();
                    if (isoWorld != null)
                    {
                        _world = new UnityIsoWorld(isoWorld);
                    }
                }

                return _world;
            }
        }

        public ILocationCamera locationCamera => _locationCamera?.value;

        public TView GetView<TView>(string viewName) where TView : class, IView
        {
            return GetEntityBehaviour<TView>(viewName);
        }

        public IList<TUIView> GetViews<TUIView>() where TUIView : class, IView
        {
            return entityFinder.GetEntities<TUIView>();
        }

        public TEntityBehaviour GetEntityBehaviour<TEntityBehaviour>(string behaviourName)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            return entityFinder.GetEntity<TEntityBehaviour>(behaviourName);
        }
        
        public IList<IPersistentEntity> GetPersistentEntities()
        {
            // The camera is appended to the list the finder returned, so the result holds one more
            // entry than the finder found.
            var entities = entityFinder.GetEntities<IPersistentEntity>();
            var sceneCamera = locationCamera;
            if (sceneCamera != null) entities.Add(sceneCamera);
            return entities;
        }

        public void ViewAdded<TView>(TView view) where TView : class, IView
        {
            entityFinder.AddToCache(view);
        }

        public void Setup()
        {
            entityFinder.InitializeCache();
        }

        public override string ToString()
        {
            return "SceneView{" +
                   "name=" + name +
                   "}";
        }

        /// <summary>
        /// Replaces the finder without disposing the previous one; set before first use, it keeps
        /// the default finder from being created.
        /// </summary>
        public void SetEntityFinder(ICachedEntityFinder value)
        {
            _entityFinder = value;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            // Both fields are nulled, so a later access to entityFinder would build a new finder.
            _entityFinder?.Dispose();
            _entityFinder = null;
            _locationCamera?.Dispose();
            _locationCamera = null;
        }
        
        #region Unity
        /// <summary>
        /// Set in OnDisable and read in OnEnable, so the first enable requests no sorting; only an
        /// enable that follows a disable does.
        /// </summary>
        private bool _wasDisabled;
        private bool _forceSorting;

        private void OnDisable()
        {
            _wasDisabled = true;
        }

        private void OnEnable()
        {
            if (_wasDisabled)
            {
                _wasDisabled = false;
                _forceSorting = true;
            }
        }

        /// <summary>
        /// Sorts once per re-enable, then clears the flag.
        /// </summary>
        private void LateUpdate()
        {
            if (_forceSorting)
            {
                _forceSorting = false;
                ForceIsoWorldSorting();
            }
        }

        private void ForceIsoWorldSorting()
        {
            var isoWorld = world?.world;
            if (isoWorld != null)
            {
                // Assigns stepDepth its own value so that the IsoWorld setter runs; the depth
                // value itself does not change.
                var temp = isoWorld.stepDepth;
                isoWorld.stepDepth = temp;
            }
            else
            {
                ULog.Error("World is null when try to force sorting");
            }
        }
        #endregion
    }
}
