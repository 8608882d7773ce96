/*
 * Replays an embedded script without animation or timing to work out the final state of a
 * location, then builds one task that applies that state at once. Script calls such as SetTo,
 * Walk, SetActive, Play, SetEnd, ApplyAnim, CameraTo and ZoomCamera only write into dictionaries
 * and camera fields, and only while IsLocationValid holds. ChangeLocation clears all recorded
 * state, sets the current location and then runs the action stored by SetupLocation.
 * CreateSetupLocationTask turns the recorded state into a sequence of instant steps. Dialog,
 * delays, captions and other presentation calls are ignored.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using UnityEngine;

using MoonSharp.Interpreter;

using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;

using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Camera;

using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class EmbeddedScriptRestoreLocationApi : EmbeddedScriptApiBase, IEmbeddedScriptRestoreLocationApi
    {
        #region Fields

        private ICharacterController _characterController;
        private ISceneViewController _sceneViewController;
        private IAnimationController _animationController;
        private ICameraController _cameraController;
        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// The location the replay is limited to; null accepts any location. It is set only by the
        /// constructor and survives ClearData.
        /// </summary>
        private string _locationUid;

        /// <summary>
        /// The location most recently entered through ChangeLocation. It is null before the first
        /// change, and while it is null no call is recorded.
        /// </summary>
        private string _currentLocationUid;

        /// <summary>
        /// The last camera target and zoom. A zoom of 0, the cleared value, means no zoom step is
        /// added.
        /// </summary>
        private string _cameraPoint;
        private float _cameraZoom;

        /// <summary>
        /// The action registered by SetupLocation. ChangeLocation runs it once and ClearData
        /// discards it, so each location change needs a fresh SetupLocation before anything is
        /// replayed.
        /// </summary>
        private Action _setupLocationAction;

        // ключ - uid сущности;
        // значение - uid точки сущности, в которую нужно перейти
        private IDictionary<string, string> _entityPointUid = new Dictionary<string, string>();
        // ключ - uid сущности;
        // значение - видима ли она
        private IDictionary<string, bool> _entityActive = new Dictionary<string, bool>();
        // ключ - uid персонажа,
        // значение - анимация
        private IDictionary<string, IEntityAnimation> _appliedAnimations = new Dictionary<string, IEntityAnimation>();
        // ключ - uid сущности, над которой примениется анимация;
        // значение - uid анимации
        private IDictionary<string, string> _setEndAnimations = new Dictionary<string, string>();
        // используется для воспроизведения повторного использования анимации
        // overriden_walk, overriden_walk
        private IDictionary<string, IList<string>> _playCalls = new Dictionary<string, IList<string>>();

        #endregion

        #region Constructor

        public EmbeddedScriptRestoreLocationApi(
            [NotNull] ICharacterController characterController,
            [NotNull] ISceneViewController sceneViewController,
            [NotNull] IAnimationController animationController,
            [NotNull] ICameraController cameraController,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IAnimationModelFactory animationModelFactory,
            [CanBeNull] string locationUid = null
        ) : base(animationModelFactory)
        {
            if (characterController == null)
            {
                throw new ArgumentNullException(nameof(characterController));
            }

            if (sceneViewController == null)
            {
                throw new ArgumentNullException(nameof(sceneViewController));
            }

            if (animationController == null)
            {
                throw new ArgumentNullException(nameof(animationController));
            }

            if (commonTaskFactory == null)
            {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }

            _characterController = characterController;
            _sceneViewController = sceneViewController;
            _animationController = animationController;
            _cameraController = cameraController;
            _commonTaskFactory = commonTaskFactory;
            _locationUid = locationUid;
        }

        #endregion

        #region IEmbeddedScriptRestoreLocationApi

        /// <summary>
        /// Null until ChangeLocation has run, and again after ForceDispose.
        /// </summary>
        public string GetCurrentLocationUid()
        {
            return _currentLocationUid;
        }

        /// <summary>
        /// Builds the steps in a fixed order: entity positions, visibility, applied character
        /// animations, end-of-animation states, then camera target and zoom. Both camera steps use
        /// duration 0. The dictionaries hold at most one position, one visibility flag and one
        /// applied animation per uid. The sequence is only built here, not started.
        /// </summary>
        public ITask<object> CreateSetupLocationTask()
        {
            var seq = _commonTaskFactory.CreateSequence<object>();

            foreach (var pair in _entityPointUid)
            {
                seq.Add(_sceneViewController.CreateSetTo(pair.Key, pair.Value));
            }

            foreach (var pair in _entityActive)
            {
                seq.Add(_sceneViewController.CreateSetActive(pair.Key, pair.Value));
            }

            foreach (var pair in _appliedAnimations)
            {
                seq.Add(_characterController.CreateApplyAnim(pair.Key, pair.Value));
            }

            // Character views get end states only when they are 3D and have recorded Play calls,
            // with one step per call in call order; other character views get none. Any other
            // view, including one not found or a null scene view, gets its single last recorded
            // animation.
            foreach (var pair in _setEndAnimations)
            {
                var entityUid = pair.Key;
                var view = _sceneViewController.view?.GetEntityBehaviour<IAnimatedView>(entityUid);

                if (view is IIsoCharacterView)
                {
                    if (view is IsoCharacter3DView && _playCalls.ContainsKey(entityUid))
                    {
                        var calls = _playCalls[entityUid];

                        for (int i = 0, count = calls.Count; i < count; i++)
                        {
                            seq.Add(_animationController.CreateSetEndTask(entityUid, calls[i]));
                        }
                    }
                }
                else
                {
                    seq.Add(_animationController.CreateSetEndTask(entityUid, pair.Value));
                }
            }

            if (!string.IsNullOrEmpty(_cameraPoint))
            {
                seq.Add(_cameraController.CreateCameraMoveToView(_cameraPoint, 0));
            }

            // The 0.001 threshold treats the cleared value 0 as no zoom, so a recorded zoom at or
            // very near 0 is never applied.
            if (Math.Abs(_cameraZoom) > 0.001)
            {
                seq.Add(_cameraController.CreateCameraZoom(_cameraZoom, 0));
            }

            return seq;
        }

        /// <summary>
        /// Example: constructed with location "A". ChangeLocation("B") clears everything and sets
        /// the current location to B. IsLocationValid is then false, so the stored setup action is
        /// not run, and later calls are ignored until ChangeLocation("A").
        /// </summary>
        public void ChangeLocation(string locationUid)
        {
            // Read before ClearData, which resets the field to null.
            var scriptAction = _setupLocationAction;

            ClearData();

            _currentLocationUid = locationUid;

            // оставляем данные, только если location совпадает с ожидаемым
            // или не указан
            if (IsLocationValid())
            {
                scriptAction?.Invoke();
            }
        }

        /// <summary>
        /// Repeated moves of one entity keep only its last point.
        /// </summary>
        public void SetTo(string entityName, string toPointUid)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _entityPointUid[entityName] = toPointUid;
            // A move drops the entity's recorded Play calls, so only plays after its last move are
            // replayed. Its entry in the end-animation map is kept.
            _playCalls.Remove(entityName);
        }

        public void SetActive(string viewName, bool value)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _entityActive[viewName] = value;
        }

        public void CameraTo(string entityName, float speedMultiply = 1)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _cameraPoint = entityName;
        }

        public void ZoomCamera(float zoom, float timeSeconds)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _cameraZoom = zoom;
        }

        /// <summary>
        /// Records the animation both as the entity's last end state and as one more entry in its
        /// play list. The list keeps every call in order, including repeats.
        /// </summary>
        public void Play(string entityName, string animationUid = null)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _setEndAnimations[entityName] = animationUid;

            if (!_playCalls.TryGetValue(entityName, out var calls))
            {
                calls = new List<string>();
                _playCalls[entityName] = calls;
            }

            calls.Add(animationUid);
        }

        /// <summary>
        /// Replaces the last end state but adds nothing to the play list. A 3D character view with
        /// earlier Play calls therefore still ends in those plays.
        /// </summary>
        public void SetEnd(string entityName, string animationUid = null)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _setEndAnimations[entityName] = animationUid;
        }

        /// <summary>
        /// Only stores the action; it runs on the next ChangeLocation. A second call before then
        /// replaces the first.
        /// </summary>
        public void SetupLocation(Action scriptAction)
        {
            _setupLocationAction =scriptAction;
        }

        /// <summary>
        /// Parallel and Sequence both run their block immediately, since only the resulting end
        /// state matters during restore.
        /// </summary>
        public void Parallel(Action scriptAction)
        {
            scriptAction();
        }

        public void Sequence(Action scriptAction)
        {
            scriptAction();
        }

        /// <summary>
        /// A timed move records only its destination, the same as SetTo.
        /// </summary>
        public void MoveTo(string entityName, string pointUid, float timeSeconds = 0)
        {
            SetTo(entityName, pointUid);
        }

        /// <summary>
        /// Applies the final target and zoom only. A zoom of 0 or less, the default, keeps the zoom
        /// recorded before, as the live camera keeps its zoom.
        /// </summary>
        public void MoveCamera(string entityName, float timeSeconds, float zoom = 0,
            float zoomTimeSeconds = 0)
        {
            CameraTo(entityName);

            if (zoom > 0)
            {
                ZoomCamera(zoom, 0);
            }
        }

        #region Not necessary on location restore

        public void SetPlayerCharacter(string characterUid)
        {
        }

        public void StartDialog()
        {
        }

        public void EndDialog()
        {
        }

        public void Delay(float delaySeconds)
        {
        }

        public void ShowLocationCaption(string locationCaptionKey, string timeKey)
        {
        }

        public void InvestigationCompleted()
        {
        }

        public void ShowChapterTitle()
        {
        }

        public void ShowInputNameWindow()
        {
        }

        public void ActionCompleted()
        {
        }

        public void PlayLevel(bool skipLevel = false)
        {
        }

        public void OfferEnableNotifications()
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// ClearData must run while the dictionaries still exist, because it clears them. After
        /// that the controllers and dictionaries are released and WillDispose resets animations, so
        /// the object must not record calls afterwards.
        /// </summary>
        public void ForceDispose()
        {
            ClearData();

            _characterController = null;
            _sceneViewController = null;
            _cameraController = null;
            _animationController = null;
            _commonTaskFactory = null;

            _locationUid = null;

            _entityPointUid = null;
            _entityActive = null;
            _entityPointUid = null;
            _entityActive = null;
            _appliedAnimations = null;
            _setEndAnimations = null;
            _playCalls = null;

            WillDispose();
        }

        #region Protected members

        /// <summary>
        /// Keeps only the last animation per character. DoResetAnim removes that entry, so no
        /// animation is applied for that character.
        /// </summary>
        protected override void DoApplyAnim(string characterUid, IEntityAnimation animation)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _appliedAnimations[characterUid] = animation;
        }

        protected override void DoResetAnim(string characterUid)
        {
            if (!IsLocationValid())
            {
                return;
            }

            _appliedAnimations.Remove(characterUid);
        }

        /// <summary>
        /// A walk is recorded as an instant placement at its destination; its speed and animation
        /// are not kept.
        /// </summary>
        protected override void DoWalk(
            string characterUid,
            string toPointUid,
            IEntityAnimation animation,
            float speedMultiply = 1,
            bool isPlayAnimation = true
        )
        {
            SetTo(characterUid, toPointUid);
        }

        protected override void DoSay(
            string characterUid,
            string emotionUid,
            string textKey,
            IEntityAnimation animation = null,
            string collocutorUid = null,
            string nameKey = null,
            string collocutorEmotionUid = null,
            bool isPlayAnimation = true
        )
        {
            // execute nothing
        }

        protected override void WillDispose()
        {
            ClearAnimations();
        }

        protected override void DoManagedDispose()
        {
        }

        #endregion

        #region Private members

        /// <summary>
        /// Resets everything a replay records, including the current location and the stored setup
        /// action. The constructor's location limit is kept.
        /// </summary>
        private void ClearData()
        {
            _currentLocationUid = null;
            _entityPointUid.Clear();
            _entityActive.Clear();
            _appliedAnimations.Clear();
            _setEndAnimations.Clear();
            _playCalls.Clear();
            _cameraZoom = 0;
            _cameraPoint = null;
            _setupLocationAction = null;
        }

        /// <summary>
        /// True only after a location change, and then only if no limit was given or the current
        /// location matches it.
        /// </summary>
        private bool IsLocationValid()
        {
            return _currentLocationUid != null && (_locationUid == null || _locationUid == _currentLocationUid);
        }

        [Conditional("DEBUG")]
        private void ExtTrace(string message)
        {
        }

        #endregion
    }
}
