/*
 * Shows one dialog line in the location screen's dialog panel and succeeds only when the player
 * clicks the panel's skip area after a short delay. DoExecute finds the panel and seats the
 * speaker and collocutor on the left or right. It loads their emotion sprites, sets the text with
 * the player's mouse name substituted and starts the speaker's talk animation. It then starts
 * Routine on the coroutine runner and registers the skip click callback. Routine allows skipping
 * after at most MIN_SKIP_TIME seconds and ends the talk animation once the estimated read time has
 * passed, but it does not complete the task. Interrupt and dispose stop both the coroutine and the
 * talk animation.
 */
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Panel.Dialog;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class ShowDialogLineTask : TaskBase<object>
    {
        #region Constants

        /// <summary>
        /// Seconds before a skip click is accepted; Routine lowers it to the read time when the
        /// text reads faster than this.
        /// </summary>
        private const float MIN_SKIP_TIME = 1f;
        
        #endregion
        
        #region Fields

        private IChapter _chapter;

        private IDialogLine _dialogLine;

        /// <summary>
        /// Set only when the speaker's scene view exists and is active, so TalkEnd does nothing for
        /// characters without one.
        /// </summary>
        [CanBeNull]
        private IIsoCharacterView _isoCharacterView;

        private ICoroutineRunner _coroutineRunner;

        private IDialogPanelView _dialogPanelView;

        private IUIController _uiController;

        private ISceneViewController _sceneViewController;

        private IPlayer _player;
        
        private IClickableArea _skipClickableArea;

        /// <summary>
        /// False until Routine's first wait ends; SkipAreaDidClickCallback ignores clicks while it
        /// is false.
        /// </summary>
        private bool _canSkipLine;

        private IPathResolver _pathResolver;

        /// <summary>
        /// Null when no coroutine is running; every place in this class that interrupts the
        /// coroutine also resets this field, so the same coroutine is not interrupted twice from
        /// here.
        /// </summary>
        private ICoroutine _routine;

        private IResourceController _resources;

        private bool _isPlayAnimation;

        #endregion
        
        public ShowDialogLineTask(
            [NotNull] IResourceController resourceController,
            [NotNull] IPathResolver pathResolver,
            [NotNull] IUIController uiController,
            [NotNull] ISceneViewController sceneViewController,
            [NotNull] IPlayer player,
            [NotNull] IChapter chapter,
            [NotNull] IDialogLine dialogLine,
            [NotNull] ICoroutineRunner coroutineRunner,
            bool isPlayAnimation = true
            )
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException("resourceController");
            }
            
            if (dialogLine == null)
            {
                throw new ArgumentNullException("dialogLine");
            }

            if (pathResolver == null)
            {
                throw new ArgumentNullException("pathResolver");
            }

            if (uiController == null)
            {
                throw new ArgumentNullException("uiController");
            }
            
            if (sceneViewController == null)
            {
                throw new ArgumentNullException("sceneViewController");
            }

            if (player == null)
            {
                throw new ArgumentNullException("player");
            }
            
            if (chapter == null)
            {
                throw new ArgumentNullException("chapter");
            }
            
            if (coroutineRunner == null)
            {
                throw new ArgumentNullException("coroutineRunner");
            }
            
            _resources = resourceController;
            _chapter = chapter;
            _dialogLine = dialogLine;
            _coroutineRunner = coroutineRunner;
            _uiController = uiController;
            _sceneViewController = sceneViewController;
            _pathResolver = pathResolver;
            _player = player;
            _isPlayAnimation = isPlayAnimation;
            _canSkipLine = false;
        }
        
        #region Properties

        protected override string errorDomain 
        {
            get
            {
                return DialogErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection => LogSection.Dialog;
        
        #endregion
        
        //
        // TaskBase
        //
        
        protected override void DoExecute()
        {
            // Any missing link in the chain gives null, which takes the else branch and fails with
            // DIALOG_PANEL_NOT_FOUND.
            _dialogPanelView = _uiController.uiView?.locationScreen?.dialogPanel;

            if (_dialogPanelView != null)
            {
                var line = _dialogLine;

                var character = line.character;
                // Checked before the panel is activated, so a line without a speaker fails without
                // showing the panel.
                if (character == null)
                {
                    FailWith(DialogErrorCode.CURRENT_CHARACTER_NOT_FOUND,
                             "Current character not found",
                             Lang.dialogErrorShowFailedMsg);
                    return;
                }

                var dialogPanelView = _dialogPanelView;
                dialogPanelView.SetActive(true);

                var leftCollocutorView = dialogPanelView.leftCollocutorView;
                var rightCollocutorView = dialogPanelView.rightCollocutorView;

                ICharacter left, right;
                DefineSides(line.dialog, line, out left, out right);

                // Reference comparison; when the speaker sits on the right, left holds the
                // collocutor or null.
                var isLeft = left == character;

                // Only the speaker's side gets a new name; the other side keeps whatever name it
                // already shows.
                if (isLeft)
                {
                    leftCollocutorView.SetName(line.localizedCharacterName);
                }
                else
                {
                    rightCollocutorView.SetName(line.localizedCharacterName);
                }
                
                var leftEmotion = GetEmotion(left);
                var rightEmotion = GetEmotion(right);
                
                // Example: an NPC talking to the player gives left = player and right = NPC, so
                // both flags are false. Two NPCs give transparentRight = true from the non-player
                // on the left, while transparentLeft stays false.
                var transparentRight = left != null && !IsPlayerCharacter(left);
                var transparentLeft = right != null && IsPlayerCharacter(right);
                
                // The second argument marks which side is speaking; a null side gets a null sprite
                // from GetEmotion.
                leftCollocutorView.SetEmotion(leftEmotion, isLeft, transparentRight);
                rightCollocutorView.SetEmotion(rightEmotion, !isLeft, transparentLeft);
                
                var dialogText = GetDialogText();

                dialogPanelView.SetDialogLine(dialogText);
                
                // The view is looked up by the speaker's uid; a missing scene view makes the whole
                // lookup null.
                var characterView = _sceneViewController.view
                                                        ?.GetView<IIsoCharacterView>(character.uid);

                if (characterView != null && characterView.isActiveInHierarchy)
                {
                    Trace($"Call {nameof(IIsoCharacterView.TalkStart)} for character <" + 
                        $"{character.uid}>: {line.characterAnimation}");
                    
                    // Stored even when animation is off; TalkEnd also checks _isPlayAnimation, so
                    // no TalkEnd is sent without a matching TalkStart.
                    _isoCharacterView = characterView;
                    
                    if (_isPlayAnimation)
                    {
                        characterView.TalkStart(line.characterAnimation);
                    }
                }
                
                // The timing coroutine starts before the click callback is added; clicks are still
                // ignored until _canSkipLine is set.
                _routine = _coroutineRunner.InvokeCoroutine(this.Routine());

                _skipClickableArea = dialogPanelView.skipLineClickableArea;
                _skipClickableArea?.AddTriggerCallback(this.SkipAreaDidClickCallback);
            }
            else
            {
                FailWith(DialogErrorCode.DIALOG_PANEL_NOT_FOUND,
                         "Dialog panel not found.",
                         Lang.dialogErrorShowFailedMsg);
            }
        }

        /// <summary>
        /// Stops the timing coroutine, hides the panel and ends the talk animation without calling
        /// Succeed.
        /// </summary>
        protected override void DoInterrupt()
        {
            if (_routine != null)
            {
                _coroutineRunner.InterruptCoroutine(_routine);
                _routine = null;
            }

            _dialogPanelView?.SetActive(false);

            TalkEnd();
        }

        protected override void OnComplete()
        {
            // Removing the callback here keeps later clicks from reaching a completed task;
            // DoManagedDispose removes it again.
            _skipClickableArea?.RemoveTriggerCallback(this.SkipAreaDidClickCallback);

            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            // Disposing mid-line stops the coroutine before the fields it uses are nulled.
            if (_routine != null)
            {
                _coroutineRunner.InterruptCoroutine(_routine);
                _routine = null;
            }

            _skipClickableArea?.RemoveTriggerCallback(this.SkipAreaDidClickCallback);
            _skipClickableArea = null;
            _dialogLine = null;
            _isoCharacterView = null;
            _chapter = null;
            _dialogPanelView = null;
            _resources = null;
            _coroutineRunner = null;
            _uiController = null;
            _sceneViewController = null;
            _pathResolver = null;
            _player = null;
        }
        
        // ==========
        // MARK: - Private methods
        // ==========

        private IEnumerator Routine()
        {
            // Example: an estimated read time of 4.2 s gives skipTime = min(4.2, 1) = 1, so
            // skipping opens after 1 s and the talk animation ends 3.2 s later. A 0.5 s estimate
            // opens skipping after 0.5 s and skips the second wait.
            float timeToRead;

            try
            {
                var text = GetDialogText();
                timeToRead = TextUtil.EstimateReadTime(text);
            }
            catch (Exception e)
            {
                // Estimation failures fall back to 3 seconds: skipping opens after 1 s and talking
                // ends after 3 s.
                ULog.Warn("Error estimate read time: " + e);
                timeToRead = 3;
            }

            var skipTime = MIN_SKIP_TIME;
            skipTime = Math.Min(timeToRead, skipTime);

            yield return new WaitForSeconds(skipTime);
            
            _canSkipLine = true;

            if (skipTime < timeToRead)
            {
                yield return new WaitForSeconds(timeToRead - skipTime);
            }

            // Ends only the animation; the panel stays visible and the task keeps running until a
            // skip click calls Finish or the task is interrupted.
            TalkEnd();

            // Cleared so a later skip click, interrupt or dispose does not interrupt a finished
            // coroutine.
            _routine = null;
        }

        private void SkipAreaDidClickCallback(ITrigger trigger)
        {
            if (_canSkipLine)
            {
                if (_routine != null)
                {
                    _coroutineRunner.InterruptCoroutine(_routine);
                    _routine = null;
                }

                this.Finish();
            }
        }

        private void Finish()
        {
            // The panel is non-null here because the callback is registered only on the branch
            // where the panel was found.
            _dialogPanelView.SetActive(false);

            TalkEnd();

            Succeed();
        }

        private void TalkEnd()
        {
            // isTalking guards against a second TalkEnd when Routine already ended the animation
            // before the skip click or interrupt.
            if (_isPlayAnimation && _isoCharacterView != null && _isoCharacterView.isTalking)
            {
                _isoCharacterView.TalkEnd();
            }
        }
        
        private bool IsPlayerCharacter(ICharacter character)
        {
            return character != null && character.isPlayerCharacter;
        }

        private ISprite GetEmotion(ICharacter character)
        {
            if (character == null)
            {
                return null;
            }
            
            // The speaker gets the line's emotion, and any other character gets collocutorEmotion.
            var emotion = _dialogLine.character == character
                              ? _dialogLine.emotion
                              : _dialogLine.collocutorEmotion;

            var chapter = _chapter;

            // The asset is keyed by emotion uid, character and chapter; its path comes from the
            // resolver, and the sprite lookup also takes the chapter's season and number.
            var asset = Asset.Emotion(emotion.uid, character, chapter);
            var path = _pathResolver.GetPath(asset);

            var sprite = _resources.GetEmotion(
                path,
                asset,
                new SeasonChapter(chapter.season, chapter.num)
            );

            // A missing sprite is logged, and that side is shown with a null sprite instead of
            // failing the task.
            if (sprite == null)
            {
                ULog.Error($"Emotion spite not found! Character <{character.uid}>, " +
                    $"uri: {path}. Dialog line: {_dialogLine}");
            }

            return sprite != null ? new UnitySprite(sprite, null) : null;
        }

        private string GetDialogText()
        {
            var text = _dialogLine?.localizedText;
            var mouseName = _player.mouseName;

            // Null or empty text is returned unchanged, so the mouse name is substituted only into
            // non-empty text.
            if (!string.IsNullOrEmpty(text))
            {
                text = StringUtil.ReplaceMouseName(text, mouseName);
            }

            return text;
        }

        private void DefineSides(IDialog dialog, IDialogLine line, out ICharacter left, out ICharacter right)
        {
            var speaker = line.character;
            var collocutor = line.collocutor;

            if (speaker == collocutor || collocutor == null)
            {
                if (IsPlayerCharacter(speaker))
                {
                    left = speaker;
                    right = null;
                }
                else
                {
                    right = speaker;
                    left = null;
                }
            }
            else
            {
                if (IsPlayerCharacter(speaker))
                {
                    left = speaker;
                    right = collocutor;
                }
                else if (IsPlayerCharacter(collocutor))
                {
                    left = collocutor;
                    right = speaker;
                }
                else
                {
                    // A line that is not in dialog.lines gets index -1, so i starts at -2, the
                    // loop does not run and the speaker goes left.
                    var i = GetDialogLineIndex(dialog, line) - 1;

                    ICharacter prevLeft, prevRight;
                    bool isSpeakerLeft = true;
                    for (; i >= 0; i--)
                    {
                        var prevLine = dialog.lines[i];
                        // The speaker is tested before the collocutor in each earlier line, so an
                        // earlier line containing both is settled by the speaker's seat.
                        if (HasCharacter(prevLine, speaker))
                        {
                            DefineSides(dialog, prevLine, out prevLeft, out prevRight);
                            isSpeakerLeft = prevLeft == speaker;
                            break;
                        }
                        
                        if (HasCharacter(prevLine, collocutor))
                        {
                            DefineSides(dialog, prevLine, out prevLeft, out prevRight);
                            // The speaker goes left exactly when the collocutor sat on the right
                            // before.
                            isSpeakerLeft = prevRight == collocutor;
                            break;
                        }
                    }

                    if (isSpeakerLeft)
                    {
                        left = speaker;
                        right = collocutor;
                    }
                    else
                    {
                        left = collocutor;
                        right = speaker;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by reference and returns -1 when the line is absent.
        /// </summary>
        private int GetDialogLineIndex(IDialog dialog, IDialogLine dialogLine)
        {
            var lines = dialog.lines;
            for (int i = 0, length = lines.Count; i < length; i++)
            {
                if (lines[i] == dialogLine)
                {
                    return i;
                }
            }

            return -1;
        }

        private bool HasCharacter(IDialogLine line, ICharacter character)
        {
            return line.character == character || line.collocutor == character;
        }
    }
}
