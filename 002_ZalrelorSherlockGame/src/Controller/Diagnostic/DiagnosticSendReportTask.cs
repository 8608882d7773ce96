/*
 * Sends one diagnostic report with a snapshot of game state. The constructor takes the controllers
 * to read from; Setup takes the report type, summary, screenshot flag and optional hash tag.
 * DoExecute checks that the API is initialized and refuses to start while another report is
 * sending. It then gathers application, screen, gameplay, chapter, investigation and player values
 * as named string metadata, optionally takes a screenshot and calls the API's SendReport. The task
 * succeeds or fails only in OnSendReport, when the API calls back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Unity.Cloud.UserReporting;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class DiagnosticSendReportTask : DiagnosticTask
    {
        /// <summary>
        /// Metadata key names as they appear in the sent report; renaming one changes what appears
        /// on reports.
        /// </summary>
        private const string METADATA_APPLICATION_STATE_KEY = "ApplicationState";
        private const string METADATA_ASSET_BUNDLES_VERSION_KEY = "AssetBundlesVersion";
        private const string METADATA_ACTIVE_SCREEN_KEY = "ActiveScreen";

        private const string METADATA_CURRENT_SEASON_KEY = "CurrentSeason";
        private const string METADATA_CURRENT_CHAPTER_KEY = "CurrentChapter";
        private const string METADATA_INVESTIGATION_STATE_KEY = "InvestigationState";
        private const string METADATA_INVESTIGATION_PROGRESS_KEY = "InvestigationProgress";
        private const string METADATA_INVESTIGATION_COMPLETED_MISSIONS_KEY = "InvestigationCompletedMissions";
        private const string METADATA_INVESTIGATION_ACTIVE_MISSIONS_KEY = "InvestigationActiveMissions";
        private const string METADATA_INVESTIGATION_AVAILABLE_MISSIONS_KEY = "InvestigationAvailableMissions";
        private const string METADATA_CURRENT_LOCATION_KEY = "CurrentLocation";

        private const string METADATA_CURRENT_LEVEL_KEY = "CurrentLevel";
        private const string METADATA_PLAYER_CASH_KEY = "PlayerCash";
        private const string METADATA_PLAYER_LIVES_KEY = "PlayerLives";
        private const string METADATA_PLAYER_UNLIMITED_LIVES_KEY = "PlayerUnlimitedLives";
        private const string METADATA_PLAYER_RESTORE_NEXT_LIVE_TIME_KEY = "PlayerRestoreNextLiveTime";
        private const string METADATA_PLAYER_STARS_KEY = "PlayerStars";

        private const string METADATA_ACTIVE_GAME_STATE_KEY = "ActiveGameState";
        private const string METADATA_ACTIVE_GAME_PAUSED_KEY = "ActiveGamePaused";
        private const string METADATA_ACTIVE_GAME_TURNS_KEY = "ActiveGameTurns";

        /// <summary>
        /// Size limits passed to TakeScreenshot when a screenshot is requested.
        /// </summary>
        private const int SCREENSHOT_MAX_WIDTH = 1280;
        private const int SCREENSHOT_MAX_HEIGHT = 720;

        private IApplicationController _applicationController;
        private IPlayerController _playerController;
        private IChapterContoller _chapterController;
        private IInvestigationController _investigationController;
        private IUIController _uiController;
        private IGameController _gameController;
        private IDiagnosticApi _api;
		private DiagnosticReportType _type;
        private string _summary;
        private bool _sendScreenshot;
        /// <summary>
        /// Passed as the last argument of the API's SendReport; it stays null when Setup is given
        /// none.
        /// </summary>
        private string _hashTag;

        /// <summary>
        /// Every dependency must be non-null or ArgumentNullException is thrown.
        /// </summary>
        public DiagnosticSendReportTask(
            [NotNull] IApplicationController applicationController,
            [NotNull] IPlayerController playerController,
            [NotNull] IChapterContoller chapterController,
            [NotNull] IInvestigationController investigationController,
            [NotNull] IUIController uiController,
            [NotNull] IGameController gameController,
            [NotNull] IDiagnosticApi api
        ) {
            if (applicationController == null)
                throw new ArgumentNullException(nameof(applicationController));
            if (playerController == null)
                throw new ArgumentNullException(nameof(playerController));
            if (chapterController == null)
                throw new ArgumentNullException(nameof(chapterController));
            if (investigationController == null)
                throw new ArgumentNullException(nameof(investigationController));
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));
            if (gameController == null)
                throw new ArgumentNullException(nameof(gameController));
            if (api == null)
                throw new ArgumentNullException(nameof(api));

            _applicationController = applicationController;
            _playerController = playerController;
            _chapterController = chapterController;
            _investigationController = investigationController;
            _uiController = uiController;
            _gameController = gameController;
            _api = api;
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Diagnostic; }
        }

        public void Setup(DiagnosticReportType type, [NotNull, NotEmpty] string summary,
            bool sendScreenshot, string hashTag = null
        ) {
            // Enum.IsDefined rejects integers cast to the enum that match no member, and None is
            // rejected as well; both throw InvalidEnumArgumentException.
            if (!Enum.IsDefined(typeof(DiagnosticReportType), type) || type == DiagnosticReportType.None)
            {
                throw new InvalidEnumArgumentException(nameof(DiagnosticReportType),
                    (int)type, typeof(DiagnosticReportType));
            }

            if (string.IsNullOrEmpty(summary))
                throw new ArgumentNullOrEmptyException(nameof(summary), summary);

            _type = type;
            _hashTag = hashTag;
            _summary = summary;
            _sendScreenshot = sendScreenshot;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIfApiIsInitOrFail(_api))
                return;

            // Only one report may be in flight at a time; a second task started meanwhile fails
            // with REPORT_SENDING.
            if (_api.isSendingReport == false)
            {
                var currentChapter = _chapterController.currentChapter;
                var investigation = _investigationController.investigation; 
                var player = _playerController.current;
                var lives = player != null ? player.lives : null;

                // These stay null when there is no investigation, so the three mission keys are
                // then written as "NULL".
                StringBuilder currentCompletedMissions = null;
                StringBuilder currentActiveMissions = null;
                StringBuilder currentAvailableMissions = null;

                if (investigation != null) {
                    currentCompletedMissions = new StringBuilder();
                    currentActiveMissions = new StringBuilder();
                    currentAvailableMissions = new StringBuilder();

                    var missions = investigation.missions;
                    // Example: missions 1 and 3 completed and mission 2 with a started current
                    // action give completed "1,3" and active "2"; a mission that matches neither
                    // case appears in neither list.
                    for (int i = 0, c = missions.Length; i < c; i++) {
                        var mission = missions[i];
                        if (mission.isCompleted) {
                            if (currentCompletedMissions.Length != 0) {
                                currentCompletedMissions.Append(",");
                            }
                            currentCompletedMissions.Append(mission.num);
                        }
                        else if (mission.currentAction != null && mission.currentAction.isStarted) {
                            if (currentActiveMissions.Length != 0) {
                                currentActiveMissions.Append(",");
                            }
                            currentActiveMissions.Append(mission.num);
                        }
                    }

                    // Each available mission is written as number:current action index, e.g.
                    // missions 4 and 5 at actions 0 and 2 give "4:0,5:2".
                    var availableMissions = investigation.GetAvailableMissions();
                    for (int i = 0, c = availableMissions.Count; i < c; i++) {
                        var mission = availableMissions[i];
                        if (currentAvailableMissions.Length != 0) {
                            currentAvailableMissions.Append(",");
                        }
                        currentAvailableMissions.Append(mission.num);
                        currentAvailableMissions.Append(":");
                        currentAvailableMissions.Append(mission.GetCurrentActionIndex());
                    }
                }
                
                var metadata = new List<UserReportNamedValue>();
                AddMetadata(metadata, METADATA_APPLICATION_STATE_KEY, _applicationController.state.ToString());
                AddMetadata(metadata, METADATA_ASSET_BUNDLES_VERSION_KEY, Resource.AssetBundlesVersion.NUM.ToString());
                AddMetadata(metadata, METADATA_ACTIVE_SCREEN_KEY, _uiController.currentScreen.ToString());

                var gameplay = _gameController.gameplay;
                // The gameplay keys are left out entirely when there is no gameplay, unlike the
                // keys below, which are always added even when their value is missing.
                if (gameplay != null)
                {
                    AddMetadata(metadata, METADATA_ACTIVE_GAME_STATE_KEY, gameplay.state.ToString());
                    AddMetadata(metadata, METADATA_ACTIVE_GAME_PAUSED_KEY, gameplay.isPaused);
                    AddMetadata(metadata, METADATA_ACTIVE_GAME_TURNS_KEY, gameplay.turnCount);
                }

                // Null-conditional lookups let any missing chapter, investigation or player be
                // recorded instead of throwing.
                AddMetadata(metadata, METADATA_CURRENT_SEASON_KEY, currentChapter?.season);
                AddMetadata(metadata, METADATA_CURRENT_CHAPTER_KEY, currentChapter?.num);
                AddMetadata(metadata, METADATA_INVESTIGATION_STATE_KEY, investigation?.state.ToString());
                AddMetadata(metadata, METADATA_INVESTIGATION_PROGRESS_KEY, investigation?.progressPct);
                AddMetadata(metadata, METADATA_CURRENT_LOCATION_KEY, investigation?.currentLocation?.uid);
                AddMetadata(metadata, METADATA_INVESTIGATION_COMPLETED_MISSIONS_KEY, currentCompletedMissions?.ToString());
                AddMetadata(metadata, METADATA_INVESTIGATION_ACTIVE_MISSIONS_KEY, currentActiveMissions?.ToString());
                AddMetadata(metadata, METADATA_INVESTIGATION_AVAILABLE_MISSIONS_KEY, currentAvailableMissions?.ToString());

                // Reported as the stored level plus one, e.g. a level of 0 shows as 1; with no
                // player the sum stays null.
                AddMetadata(metadata, METADATA_CURRENT_LEVEL_KEY, player?.level + 1);
                AddMetadata(metadata, METADATA_PLAYER_CASH_KEY, player?.cash);
                AddMetadata(metadata, METADATA_PLAYER_STARS_KEY, player?.stars);
                AddMetadata(metadata, METADATA_PLAYER_LIVES_KEY, lives?.count);
                // A missing timer gives a null string, which the string overload records as
                // "NULL".
                AddMetadata(metadata, METADATA_PLAYER_UNLIMITED_LIVES_KEY, TimerValue(lives?.unlimitedTimer));
                AddMetadata(metadata, METADATA_PLAYER_RESTORE_NEXT_LIVE_TIME_KEY, TimerValue(lives?.restoreTimer));

                // The screenshot is requested before SendReport is called.
                if (_sendScreenshot)
                    _api.TakeScreenshot(SCREENSHOT_MAX_WIDTH, SCREENSHOT_MAX_HEIGHT);

                // The task does not complete here; OnSendReport succeeds or fails it when the API
                // calls back.
                _api.SendReport(_type, _summary, OnSendReport, metadata, null, _hashTag);
			}
			else {
				FailWith(DiagnosticErrorCode.REPORT_SENDING, 
					"Trying to send report while sending in progress.",
					Lang.diagnosticErrorReportSendingMsg
				);
			}
        }

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
            _api = null;
            _type = DiagnosticReportType.None;
			_summary = null;
			_hashTag = null;
			_applicationController = null;
			_playerController = null;
			_chapterController = null;
			_investigationController = null;
			_uiController = null;
			_gameController = null;

			_sendScreenshot = false;
		}

		private void OnSendReport(IResult res)
		{
			// A callback that arrives after the task has left its working phase is ignored, so it
			// cannot change a finished or interrupted task.
			if (!isWorkingPhase) return;

			if (res.error == null)
			{
				Succeed();
				return;
			}

			FailWith(DiagnosticErrorCode.SEND_BUG_REPORT_FAILED,
                "Failed to send report.",
                Lang.diagnosticErrorSendBugReportFailedMsg, 
			    res.error);
		}

        /// <summary>
        /// When the value is missing, the bool? and int? overloads store a null value, whereas the
        /// string overload below stores the text "NULL".
        /// </summary>
        private void AddMetadata(IList<UserReportNamedValue> list, string key, [CanBeNull] bool? value)
        {
            list.Add(new UserReportNamedValue(key, value?.ToString()));
        }

        private void AddMetadata(IList<UserReportNamedValue> list, string key, [CanBeNull] int? value)
        {
            list.Add(new UserReportNamedValue(key, value?.ToString()));
        }

        private void AddMetadata(IList<UserReportNamedValue> list, string key, [CanBeNull] string value)
        {
            list.Add(new UserReportNamedValue(key, value ?? "NULL"));
        }

        /// <summary>
        /// Formats the remaining seconds with a unit, e.g. 90 becomes "90 s"; returns null when
        /// there is no timer.
        /// </summary>
        [CanBeNull]
        private string TimerValue([CanBeNull] ITimer timer)
        {
            if (timer != null)
                return timer.valueSeconds + " s";

            return null;
        }
    }
}
