/*
 * Serves as the root canvas of the game's interface: it holds serialized references to the UI
 * camera, location screen, preloaders, window and hint layers, covers, sounds and top panel, and
 * hands each out through IUserInterfaceView. Each reference lives in a field wrapper, and most
 * getters read its value with a null-conditional access, so they yield null once the wrapper is
 * gone. A few layers and screens can also be replaced at runtime through setters that create the
 * wrapper on demand. Lookups of child components by GameObject name, or by a chain of names, take
 * list buffers from BufferUtils and hand them back before returning. Managed disposal disposes and
 * drops every wrapper.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.ChapterTitle;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.LocationTimeLabel;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using Zalrelor.Sherlock.Game.View.UI.Sound;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public class UserInterfaceView
        : CanvasView,
            IUserInterfaceView
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private CameraBehaviourField _camera;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private LocationScreenViewField _locationScreen;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private LocationChangePreloaderViewField _locationChangePreloader;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private InvestigationLaunchPreloaderViewField _investigationLaunchPreloader;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private LocationLaunchPreloaderViewField _locationLaunchPreloader;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private EntityBehaviourField _windowLayer;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UILocationTimeLabelField _locationTimeLabel;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIChapterTitleField _chapterTitle;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private EntityBehaviourField _inactiveWindowLayer;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private EntityBehaviourField _windowLayerUnderCover;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private EntityBehaviourField _hintLayer;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private MainPreloaderViewField _mainPreloader;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private PreloaderViewField _gamePreloader;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private MainLaunchScreenViewField _mainLaunchScreen;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIRaycastInterceptingAreaField _raycastInterceptingArea;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private FillCoverField _fillCover;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private VideoCoverField _videoCover;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UISoundsField _uiSounds;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UITransformComponentField _topPanelTransform;

        private bool _entityFinderInitialized;

        public IUIRaycastInterceptingArea raycastInterceptingArea =>
            _raycastInterceptingArea?.value;

        /// <summary>
        /// Unlike the other accessors this one reads the wrapper without a null check, so it needs
        /// _camera to be assigned.
        /// </summary>
        public ICameraDisplay uiCamera => _camera.value;

        public IEntityBehaviour windowLayer
        {
            get => _windowLayer?.value;
            // Creates the wrapper when none is present, for example after DoManagedDispose has set
            // it to null, then stores the new layer in it.
            set
            {
                if (_windowLayer is null)
                    _windowLayer = new EntityBehaviourField();
                _windowLayer.value = value;
            }
        }

        public IEntityBehaviour hintLayer
        {
            get => _hintLayer?.value;
            set
            {
                if (_hintLayer is null)
                    _hintLayer = new EntityBehaviourField();
                _hintLayer.value = value;
            }
        }

        public IEntityBehaviour inactiveWindowLayer
        {
            get => _inactiveWindowLayer?.value;
            set
            {
                if (_inactiveWindowLayer is null)
                    _inactiveWindowLayer = new EntityBehaviourField();
                _inactiveWindowLayer.value = value;
            }
        }

        /// <summary>
        /// Read-only, unlike the other three layers, so its value can only come from the serialized
        /// reference.
        /// </summary>
        public IEntityBehaviour windowLayerUnderCover => _windowLayerUnderCover?.value;

        public ILocationScreenView locationScreen
        {
            get => _locationScreen?.value;
            set
            {
                if (_locationScreen is null)
                    _locationScreen = new LocationScreenViewField();
                _locationScreen.value = value;
            }
        }

        public ILocationChangePreloaderView locationChangePreloader
        {
            get => _locationChangePreloader?.value;
            set
            {
                if (_locationChangePreloader is null)
                    _locationChangePreloader = new LocationChangePreloaderViewField();
                _locationChangePreloader.value = value;
            }
        }

        public IInvestigationLaunchPreloaderView investigationLaunchPreloader =>
            _investigationLaunchPreloader?.value;

        public ILocationLaunchPreloaderView locationLaunchPreloader =>
            _locationLaunchPreloader?.value;

        public IUILocationTimeLabel locationTimeLabel => _locationTimeLabel?.value;

        public IUIChapterTitle chapterTitle => _chapterTitle?.value;

        public IMainPreloaderView mainPreloader => _mainPreloader?.value;

        public IPreloaderView gamePreloader => _gamePreloader?.value;

        public IMainLaunchScreenView mainLaunchScreenView => _mainLaunchScreen?.value;

        public IFillCover fillCover => _fillCover?.value;

        public IVideoCover videoCover => _videoCover?.value;

        public IUISounds uiSounds => _uiSounds?.value;

        public ITransformComponent topPanelTransform => _topPanelTransform?.value;

        /// <summary>
        /// Reaches the panel through the location screen's game UI view; the result is null when
        /// any link in that chain is null.
        /// </summary>
        public IUIGamePanel gamePanel => locationScreen?.gameUiView?.gamePanelView;

        /// <summary>
        /// Delegates to the world-space bounds extension, applied to this view.
        /// </summary>
        public Rect GetBounds() => this.GetUIBoundsInWorldSpace();

        /// <summary>
        /// Finds a TComponent anywhere under this GameObject whose GameObject has exactly the given
        /// name. With maxCount 1 the search adds at most one match, and any count other than one
        /// yields default, so a miss returns null for reference types.
        /// </summary>
        public TComponent GetElement<TComponent>(string elementName, bool includeInactive = false)
        {
            var buffer = BufferUtils<TComponent>.Get();

            GetElements(gameObject, elementName, includeInactive, buffer, maxCount: 1);

            var result = buffer.Count != 1 ? default : buffer[0];

            // The buffer is handed back only after the match has been read out of it.
            BufferUtils<TComponent>.Clear(buffer);
            return result;
        }

        /// <summary>
        /// Same as the name lookup, but each path entry names an object below the previous match,
        /// as resolved by GetElementsByPath; for example {"Shop", "Buy"} returns the first
        /// TComponent named Buy found under an object named Shop.
        /// </summary>
        public TComponent GetElement<TComponent>(string[] path, bool includeInactive = false)
        {
            var buffer = BufferUtils<TComponent>.Get();

            GetElementsByPath(gameObject, path, includeInactive, buffer, maxCount: 1);

            var result = buffer.Count != 1 ? default : buffer[0];

            BufferUtils<TComponent>.Clear(buffer);
            return result;
        }

        /// <summary>
        /// Returns every TComponent on this GameObject and its children with no name filter; the
        /// buffer is copied to a new array and cleared in one call.
        /// </summary>
        public TComponent[] GetElements<TComponent>(bool includeInactive = false)
        {
            var buffer = BufferUtils<TComponent>.Get();

            GetComponentsInChildren(includeInactive, buffer);

            return BufferUtils.ToArrayAndClear(buffer);
        }
        
        public override string ToString() => $"{nameof(UserInterfaceView)}{{name={name}}}";

        #region Managed dispose

        /// <summary>
        /// Base disposal runs first, then each wrapper is disposed and set to null, so the getters
        /// that use ?. return null afterwards and the setters would build fresh wrappers.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _locationScreen?.Dispose();
            _locationScreen = null;

            _locationChangePreloader?.Dispose();
            _locationChangePreloader = null;

            _investigationLaunchPreloader?.Dispose();
            _investigationLaunchPreloader = null;

            _locationLaunchPreloader?.Dispose();
            _locationLaunchPreloader = null;

            _locationTimeLabel?.Dispose();
            _locationTimeLabel = null;

            _chapterTitle?.Dispose();
            _chapterTitle = null;
            
            _windowLayer?.Dispose();
            _windowLayer = null;

            _inactiveWindowLayer?.Dispose();
            _inactiveWindowLayer = null;

            _windowLayerUnderCover?.Dispose();
            _windowLayerUnderCover = null;

            _hintLayer?.Dispose();
            _hintLayer = null;
            
            _raycastInterceptingArea?.Dispose();
            _raycastInterceptingArea = null;
            
            _mainPreloader?.Dispose();
            _mainPreloader = null;

            _gamePreloader?.Dispose();
            _gamePreloader = null;
            
            _mainLaunchScreen?.Dispose();
            _mainLaunchScreen = null;

            _fillCover?.Dispose();
            _fillCover = null;

            _videoCover?.Dispose();
            _videoCover = null;
            
            _uiSounds?.Dispose();
            _uiSounds = null;

            _camera?.Dispose();
            _camera = null;

            _topPanelTransform?.Dispose();
            _topPanelTransform = null;
        }

        #endregion

        /// <summary>
        /// Resolves a name path recursively: every object matching the first name becomes a parent
        /// for the rest of the path, and matches of the last name are appended to result. maxCount
        /// is the total wanted across the whole search, not per branch, and 0 means no limit. The
        /// path needs at least one entry, since path[0] is read unconditionally.
        /// </summary>
        private void GetElementsByPath<TComponent>(
            GameObject parent,
            string[] path,
            bool includeInactive,
            IList<TComponent> result,
            int maxCount = 0)
        {
            var partName = path[0];

            // Finded last path part.
            if (path.Length == 1)
            {
                // Passes only the remaining quota: with maxCount 1 and nothing found yet the leaf
                // search may add 1; with maxCount 0 the quota is 0 or negative, which GetElements
                // never reaches, so the search stays unlimited.
                GetElements(parent, partName, includeInactive, result, maxCount: maxCount - result.Count);
                return;
            }

            // SubArray(1) supplies the rest of the path for each recursive call.
            var subPath = path.SubArray(1);

            var parents = BufferUtils<MonoBehaviour>.Get();

            // Intermediate names are matched as MonoBehaviour with no limit, so an object counts
            // as a parent only if it carries at least one MonoBehaviour, and every such match is
            // kept for the branch search.
            GetElements(
                parent,
                partName,
                includeInactive,
                parents,
                maxCount: 0);

            // The loop stops as soon as result reaches the total quota, so with maxCount 1 only
            // the first branch that yields a hit is used.
            for (int i = 0, n = parents.Count; i < n; i++)
            {
                var p = parents[i];

                GetElementsByPath(
                    p.gameObject,
                    subPath,
                    includeInactive,
                    result,
                    maxCount);

                // Found results.
                if (result.Count == maxCount)
                    break;
            }
            
            // Each recursion level takes its own parents buffer and hands it back here, after its
            // loop.
            BufferUtils<MonoBehaviour>.Clear(parents);
        }

        /// <summary>
        /// Appends to result, without clearing it, each TComponent under parent (the parent
        /// included, as Unity's GetComponentsInChildren does) whose GameObject name equals
        /// elementName. maxCount limits how many this call adds; because found is already 1 at the
        /// first check, a maxCount of 0 or less is never matched and means no limit.
        /// </summary>
        private void GetElements<TComponent>(
            GameObject parent,
            string elementName,
            bool includeInactive,
            IList<TComponent> result,
            int maxCount = 0)
        {
            var buffer = BufferUtils<TComponent>.Get();

            parent.GetComponentsInChildren(includeInactive, buffer);

            var count = buffer.Count;
            var found = 0;
            for (var i = 0; i < count; i++)
            {    
                var element = buffer[i];
                var monoElement = element as MonoBehaviour;
                var elementGameObject = monoElement?.gameObject;
                
                // Names belong to GameObjects, so a TComponent that is not a MonoBehaviour cannot
                // be matched; it is logged and skipped, and the search goes on.
                if (elementGameObject == null)
                {
                    ULog.Error($"Element is not MonoBehaviour! Type <{typeof(TComponent)}>");
                    continue;
                }
                
                // Ordinal, case-sensitive comparison of the whole name, so partial names do not
                // match.
                if (elementGameObject.name != elementName)
                    continue;
                
                result.Add(element);
                found++;

                if (maxCount == found)
                    break;
            }
           
            // Only the internal search buffer is handed back; result stays with the caller.
            BufferUtils<TComponent>.Clear(buffer);
        }
    }
}
