/*
 * Declares the commands an embedded script issues to the game: walking and placing characters at
 * named points, dialog lines, animation setup and playback, camera moves, location changes,
 * delays, and grouping of steps to run in parallel or in sequence. Entities, points and emotions
 * are named by string uids, and texts by keys.
 */
using System;
using JetBrains.Annotations;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    public interface IEmbeddedScriptApi : IDisposable
    {
        void Walk(string characterUid, string toPointUid, float speedMultiply = 1.0f, bool isPlayAnimation = true);

        void SetTo(string entityName, string toPointUid);

        void MoveTo(string entityName, string pointUid, float timeSeconds = 0f);

        /// <summary>
        /// Unlike IDialogUnitTaskFactory.CreateStartDialog and CreateEndDialog, dialog start and
        /// end here take no dialog argument.
        /// </summary>
        void StartDialog();

        void EndDialog();

        /// <summary>
        /// Takes the same parts as IDialogFactory.CreateDialogLine, but as uids and keys instead of
        /// objects; collocutor, display name and collocutor emotion are optional in both.
        /// </summary>
        void Say(
            string characterUid,
            string emotionUid,
            string textKey,
            string collocutorUid = null,
            string nameKey = null,
            string collocutorEmotionUid = null,
            bool isPlayAnimation = true);

        /// <summary>
        /// Options arrive as a MoonSharp Table, that Lua interpreter's table type.
        /// </summary>
        void SetupAnim(string entityName, [CanBeNull] string animationUid, Table options = null);

        void ApplyAnim(string characterUid);

        void ResetAnim(string characterUid);

        void SetActive(string viewName, bool value);

        void Delay(float delaySeconds);

        void Play(string entityName, string animationUid = null);

        void SetEnd(string entityName, string animationUid = null);

        void SetupLocation(Action scriptAction);

        void ChangeLocation([NotNull] string locationUid);

        void ShowLocationCaption(string locationCaptionKey, string timeKey);

        void MoveCamera(string entityName, float timeSeconds, float zoom = 0f, float zoomTimeSeconds = -1f);

        void CameraTo(string entityName, float speedMultiply = 1f);

        void InvestigationCompleted();

        void Parallel([NotNull] Action scriptAction);

        void Sequence([NotNull] Action scriptAction);

        void ShowChapterTitle();

        void ShowInputNameWindow();

        void ActionCompleted();

        /// <summary>
        /// skipGoals matches the flag of IGameController.CreatePlayLevel.
        /// </summary>
        void PlayLevel(bool skipGoals = false);

        void ZoomCamera(float zoom, float timeSeconds);

        void OfferEnableNotifications();

        void SetPlayerCharacter(string characterUid);
    }
}
