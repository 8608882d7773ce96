/*
 * Makes one character the player character, chosen by uid. Setup stores a non-empty uid and marks
 * the task ready. DoExecute then looks the character up through the character controller, clears
 * the flag on the current player character and sets it on the found one. If Setup was not
 * completed, CheckIsSetupCompletedOrFail ends the run. A uid with no matching character fails the
 * task with CHARACTER_NOT_FOUND and changes no flags.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Character;

namespace Zalrelor.Sherlock.Game.Controller.Character
{
    public class ChangePlayerCharacterTask : TaskBase
    {
        private ICharacterController _characterController;
        private string               _characterUid;

        public ChangePlayerCharacterTask([NotNull] ICharacterController characterController)
        {
            if (characterController == null)
            {
                throw new System.ArgumentNullException(nameof(characterController));
            }

            _characterController = characterController;
        }

        protected override string errorDomain
        {
            get
            {
                return CharacterErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Character;
            }
        }

        public void Setup([NotNull, NotEmpty] string characterUid)
        {
            if (string.IsNullOrEmpty(characterUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(characterUid), characterUid);
            }

            _characterUid = characterUid;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // The lookup comes first, so an unknown uid leaves the existing player character
            // untouched.
            var character = _characterController.GetCharacter(_characterUid);
            if (character != null)
            {
                // The old holder is cleared before the new one is set. If the uid already names
                // the player character, the same object is cleared and then set again, so it stays
                // flagged. A null characters collection skips the clearing step.
                var playerCharacter = _characterController.characters?.playerCharacter;
                if (playerCharacter != null)
                {
                    playerCharacter.isPlayerCharacter = false;
                }

                character.isPlayerCharacter = true;

                Trace($"Set <{character.uid}> as player character.");

                Succeed();
            }
            else
            {
                FailWith(CharacterErrorCode.CHARACTER_NOT_FOUND, "ActionCompleted request failed"
                       , Lang.investigationErrorActionCompletedRequestFailedMsg);
            }
        }

        protected override void DoInterrupt()
        {

        }

        /// <summary>
        /// Releases the controller and uid so the disposed task no longer references them.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _characterController = null;
            _characterUid        = null;
        }
    }
}
