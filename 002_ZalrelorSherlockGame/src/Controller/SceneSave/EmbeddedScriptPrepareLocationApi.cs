/*
 * Records which location and player character an embedded script selects while it runs, without
 * changing the scene. ChangeLocation and SetPlayerCharacter only store the uids. The
 * currentLocation and playerCharacter properties look those uids up through the location and
 * character controllers on each read, and return null until a uid has been set. The other script
 * calls have empty bodies here. Parallel and Sequence are the exception: they run their nested
 * action at once, so calls inside them still reach the two recorders.
 */
using System;

using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;

using JetBrains.Annotations;

using MoonSharp.Interpreter;

using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Character;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class EmbeddedScriptPrepareLocationApi : Disposable, IEmbeddedScriptPrepareLocationApi
    {
        #region Fields

        private ILocationController _locationController;
        private ICharacterController _characterController;

        /// <summary>
        /// Both uids start as null and are only ever replaced, never cleared, so the last value a
        /// script sets is the one kept.
        /// </summary>
        private string _locationUid;
        private string _playerCharacterId;

        #endregion

        #region Constructor

        public EmbeddedScriptPrepareLocationApi(
            [NotNull] ILocationController locationController,
            [NotNull] ICharacterController characterController
        )
        {
            if (locationController == null)
            {
                throw new ArgumentNullException(nameof(locationController));
            }

            if (characterController == null)
            {
                throw new ArgumentNullException(nameof(characterController));
            }

            _locationController = locationController;
            _characterController = characterController;
        }

        #endregion

        #region IEmbeddedScriptPrepareLocationApi

        /// <summary>
        /// Looked up again on every read, so the result is whatever the location controller returns
        /// for the stored uid at that moment.
        /// </summary>
        public ILocation currentLocation
        {
            get { return _locationUid == null ? null : _locationController.GetLocation(_locationUid); }
        }

        public ICharacter playerCharacter
        {
            get { return _playerCharacterId == null ? null : _characterController.GetCharacter(_playerCharacterId); }
        }

        /// <summary>
        /// The uid is stored unchecked; an unknown uid only shows up when currentLocation is read.
        /// </summary>
        public void ChangeLocation(string locationUid)
        {
            _locationUid = locationUid;
        }

        public void SetPlayerCharacter(string characterUid)
        {
            _playerCharacterId = characterUid;
        }

        #endregion

        #region Protected members

        protected override void DoManagedDispose()
        {
        }

        #region IEmbeddedScriptApi

        public void Walk(string characterUid, string toPointUid, float speedMultiply = 1, bool isPlayAnimation = true)
        {
        }

        public void SetTo(string entityName, string toPointUid)
        {
        }

        public void MoveTo(string entityName, string pointUid, float timeSeconds = 0)
        {
        }

        public void StartDialog()
        {
        }

        public void EndDialog()
        {
        }

        public void Say(
            string characterUid,
            string emotionUid,
            string textKey,
            string collocutorUid = null,
            string nameKey = null,
            string collocutorEmotionUid = null,
            bool isPlayAnimation = true
        )
        {
        }

        public void SetupAnim(string entityName, string animationUid, Table options = null)
        {
        }

        public void ApplyAnim(string characterUid)
        {
        }

        public void ResetAnim(string characterUid)
        {
        }

        public void SetActive(string viewName, bool value)
        {
        }

        public void Delay(float delaySeconds)
        {
        }

        public void Play(string entityName, string animationUid = null)
        {

        }

        public void SetEnd(string entityName, string animationUid = null)
        {

        }

        /// <summary>
        /// The setup action passed in is not run here, so location changes inside a SetupLocation
        /// block are not recorded by this object.
        /// </summary>
        public void SetupLocation(Action scriptAction)
        {
        }

        public void ShowLocationCaption(string locationCaptionKey, string timeKey)
        {
        }

        public void MoveCamera(string entityName, float timeSeconds, float zoom = 0, float zoomTimeSeconds = -1)
        {
        }

        public void CameraTo(string entityName, float speedMultiply = 1)
        {
        }

        public void InvestigationCompleted()
        {
        }

        /// <summary>
        /// Runs the nested block synchronously, one call after another, because only the
        /// uid-recording calls inside it have any effect here.
        /// </summary>
        public void Parallel(Action scriptAction)
        {
            scriptAction();
        }

        /// <summary>
        /// Like Parallel, runs the nested block immediately, so ChangeLocation and
        /// SetPlayerCharacter calls nested in either one are still recorded.
        /// </summary>
        public void Sequence(Action scriptAction)
        {
            scriptAction();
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

        public void PlayLevel(bool skipGoals = false)
        {
        }

        public void ZoomCamera(float zoom, float timeSeconds)
        {
        }

        public void OfferEnableNotifications()
        {
        }

        #endregion

        #endregion

        #region Private members

        #endregion
    }
}
