/*
 * Creates dialog model objects: lines, new Dialog instances and character emotions. Missing
 * required values are rejected with exceptions before anything is constructed. The factory holds
 * no state, so its dispose step has nothing to release.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class DialogFactory : Factory, IDialogFactory
    {
        //
        // IDialogFactory
        //

        public IDialogLine CreateDialogLine(
            IDialog dialog,
            ICharacter character,
            IEntityAnimation characterAnimation,
            ICharacterEmotion emotion,
            string localizedText,
            ICharacter collocutor = null,
            string localizedCharacterName = null,
            ICharacterEmotion collocutorCharacterEmotion = null
            )
        {
            // Only dialog, character, emotion and localizedText are required; characterAnimation,
            // collocutor, the character name and the collocutor emotion may be null and are passed
            // on as given. An empty localizedText is accepted, unlike an empty emotion uid.
            if (dialog == null)
            {
                throw new ArgumentNullException("dialog");
            }

            if (character == null)
            {
                throw new ArgumentNullException("character");
            }
            
            if (emotion == null)
            {
                throw new ArgumentNullException("emotion");
            }

            if (localizedText == null)
            {
                throw new ArgumentNullException("localizedText");
            }

            // DialogLine takes the animation after the text, which differs from the order of this
            // method's parameters.
            return new DialogLine(dialog, character, emotion, localizedText, characterAnimation,
                collocutor, localizedCharacterName, collocutorCharacterEmotion);
        }

        public IDialog CreateDialog()
        {
            return new Model.Dialog.Dialog();
        }

        public ICharacterEmotion CreateEmotion(string emotionUid)
        {
            // An empty uid is rejected as well as a null one; ShowDialogLineTask.GetEmotion uses
            // the uid to build the emotion asset.
            if (string.IsNullOrEmpty(emotionUid))
            {
                throw new ArgumentNullOrEmptyException("emotionUid", emotionUid);
            }

            return new CharacterEmotion(emotionUid);
        }

        //
        // Factory
        //

        protected override void DoManagedDispose()
        {
        }
    }
}
