/*
 * Turns calls from an embedded script into tasks and queues them, so the script describes a scene
 * that plays later instead of acting at once. Each public method asks one of the injected
 * controllers or factories for a task and hands it to AddTask, which appends it to the composite
 * task on top of _sequenceStack. Parallel, Sequence and SetupLocation push a new composite, run
 * the script callback so that its calls land in that composite, and then pop it. Parallel and
 * Sequence add the finished group to the level below, while SetupLocation keeps it until
 * ChangeLocation passes it on. Dialog and location calls share the _dialog and _location state, so
 * StartDialog must come before Say and ChangeLocation before ShowLocationCaption. Most failures
 * are caught and logged instead of reaching the script.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript {
	/// <summary>
	/// The base class resolves which animation each Walk, Say, ApplyAnim and ResetAnim call uses;
	/// this class turns those calls, and all other script calls, into queued tasks.
	/// </summary>
	public class EmbeddedScriptApi : EmbeddedScriptApiBase, IEmbeddedScriptApi {
		#region Private properties

		/// <summary>
		/// Stack of open task groups. The bottom entry is the sequence given to the constructor,
		/// and PopStack refuses to remove it, so until disposal AddTask always has a target and
		/// tasks queued outside any block go straight into that root.
		/// </summary>
		[NotNull]
		private Stack<ICompositeTask<object>> _sequenceStack;
		[NotNull]
		private ICharacterController _characterController;
		[NotNull]
		private IDialogController _dialogController;
		[NotNull]
		private IDialogFactory _dialogFactory;
		[NotNull]
		private ISceneViewController _sceneViewController;
		[NotNull]
		private IAnimationController _animationController;
		[NotNull]
		private ILocationController _locationController;
		[NotNull]
		private IInvestigationController _investigationController;
		[NotNull]
		private ICommonTaskFactory _commonTaskFactory;
		[NotNull]
		private IUIController _uiController;
		[NotNull]
		private ICameraController _cameraController;
		[NotNull]
		private IChapterContoller _chapterController;
		[NotNull]
		private IPlayerController _playerController;
		[NotNull]
		private IGameController _gameController;
		[NotNull]
		private ILocationFactory _locationFactory;
		[NotNull]
		private IPushNotificationController _notificationController;

		/// <summary>
		/// Set by StartDialog and cleared by EndDialog. DoSay adds lines only while it is set, and
		/// StartDialog refuses to open a second dialog.
		/// </summary>
		[CanBeNull]
		private IDialog _dialog;
		/// <summary>
		/// The location found by the last ChangeLocation that had a non-empty uid, or null if that
		/// lookup found nothing. ShowLocationCaption builds its caption from it.
		/// </summary>
		[CanBeNull]
		private ILocation _location;
		/// <summary>
		/// Task group built by SetupLocation and not yet handed on. ChangeLocation takes it and
		/// clears the field, and DoManagedDispose disposes it if nothing took it.
		/// </summary>
		[CanBeNull]
		private ITask<object> _setupLocationTask;

		#endregion

		#region Ctors

		/// <summary>
		/// Every dependency is required, and a null argument throws ArgumentNullException before
		/// any field is assigned.
		/// </summary>
		public EmbeddedScriptApi([NotNull] ITaskSequence<object> sequence,
			[NotNull] ICharacterController characterController,
			[NotNull] IDialogController dialogController,
			[NotNull] IDialogFactory dialogFactory,
			[NotNull] IAnimationModelFactory animationModelFactory,
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] IAnimationController animationController,
			[NotNull] ILocationController locationController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] IUIController uiController,
			[NotNull] ICameraController cameraController,
			[NotNull] IChapterContoller chapterController,
			[NotNull] IPlayerController playerController,
			[NotNull] IGameController gameController,
			[NotNull] IPushNotificationController notificationController,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] ILocationFactory locationFactory)
			: base(animationModelFactory) {
			if (sequence == null) throw new ArgumentNullException(nameof(sequence));
			if (characterController == null) throw new ArgumentNullException(nameof(characterController));
			if (dialogController == null) throw new ArgumentNullException(nameof(dialogController));
			if (dialogFactory == null) throw new ArgumentNullException(nameof(dialogFactory));
			if (locationController == null) throw new ArgumentNullException(nameof(locationController));
			if (investigationController == null) throw new ArgumentNullException(nameof(investigationController));
			if (sceneViewController == null) throw new ArgumentNullException(nameof(sceneViewController));
			if (animationController == null) throw new ArgumentNullException(nameof(animationController));
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));
			if (cameraController == null) throw new ArgumentNullException(nameof(cameraController));
			if (chapterController == null) throw new ArgumentNullException(nameof(chapterController));
			if (playerController == null) throw new ArgumentNullException(nameof(playerController));
			if (gameController == null) throw new ArgumentNullException(nameof(gameController));
			if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));
			if (locationFactory == null) throw new ArgumentNullException(nameof(locationFactory));
			if (notificationController == null) throw new ArgumentNullException(nameof(notificationController));

			this._sequenceStack = new Stack<ICompositeTask<object>>();
			this._sequenceStack.Push(sequence);
			this._characterController = characterController;
			this._dialogController = dialogController;
			this._dialogFactory = dialogFactory;
			this._sceneViewController = sceneViewController;
			this._animationController = animationController;
			this._locationController = locationController;
			this._investigationController = investigationController;
			this._uiController = uiController;
			this._cameraController = cameraController;
			this._chapterController = chapterController;
			this._playerController = playerController;
			this._gameController = gameController;
			this._commonTaskFactory = commonTaskFactory;
			this._locationFactory = locationFactory;
			this._notificationController = notificationController;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Queues placing an entity at a point. ArgumentNullOrEmptyException and
		/// InvalidOperationException from the scene controller count as ordinary script errors and
		/// are logged plainly. Any other exception is logged as unexpected, and the same pattern
		/// recurs in later methods.
		/// </summary>
		public void SetTo(string entityName, string toPointUid) {
			try {
				var task = this._sceneViewController.CreateSetTo(entityName, toPointUid);
				this.AddTask(task);
			} catch (ArgumentNullOrEmptyException e) {
				DiagLog(e);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Handled like SetTo. timeSeconds is passed through unchanged and defaults to 0.
		/// </summary>
		public void MoveTo(string entityName, string pointUid, float timeSeconds = 0f) {
			try {
				var task = this._sceneViewController.CreateMoveToPoint(entityName, pointUid, timeSeconds);
				this.AddTask(task);
			} catch (ArgumentNullOrEmptyException e) {
				DiagLog(e);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// The dialog object is created right away, but only the task that opens it on screen is
		/// queued. Later Say calls in the same script can therefore attach lines to it before
		/// anything plays.
		/// </summary>
		public void StartDialog() {
			try {
				if (this._dialog == null) {
					this._dialog = this._dialogFactory.CreateDialog();
					AddTask(this._dialogController.CreateStartDialog(this._dialog));
				} else {
					DiagLog("Dialog already started");
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		/// <summary>
		/// The field is cleared as soon as the end task is queued. A following Say is then rejected
		/// as outside a dialog, and the next StartDialog creates a fresh dialog.
		/// </summary>
		public void EndDialog() {
			try {
				if (this._dialog != null) {
					AddTask(this._dialogController.CreateEndDialog(this._dialog));
					this._dialog = null;
				} else {
					DiagLog("Dialog not started");
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		public void SetActive(string viewName, bool value) {
			try {
				AddTask(this._sceneViewController.CreateSetActive(viewName, value));
			} catch (ArgumentNullOrEmptyException e) {
				DiagLog(e);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Only an out-of-range duration reported by the animation controller is treated as an
		/// ordinary script error.
		/// </summary>
		public void Delay(float seconds) {
			try {
				AddTask(this._animationController.CreateDelayTask(seconds));
			} catch (ArgumentOutOfRangeException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Handled like SetTo, except that an ArgumentException from the animation controller is
		/// also logged as an ordinary error.
		/// </summary>
		public void Play(string entityName, string animationUid = null) {
			try {
				AddTask(this._animationController.CreatePlayTask(entityName, animationUid, 20));
			} catch (ArgumentNullOrEmptyException e) {
				DiagLog(e);
			} catch (ArgumentException e) {
				DiagLog(e);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void SetEnd(string entityName, string animationUid = null) {
			try {
				AddTask(this._animationController.CreateSetEndTask(entityName, animationUid));
			} catch (ArgumentNullOrEmptyException e) {
				DiagLog(e);
			} catch (ArgumentException e) {
				DiagLog(e);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Records the calls made by the callback as a separate sequence instead of queuing them in
		/// place. The result waits in _setupLocationTask until the next ChangeLocation with a
		/// non-empty uid.
		/// </summary>
		public void SetupLocation(Action scriptAction) {
			try {
				// A second call before ChangeLocation is only logged, and the earlier group is
				// then overwritten when this call pops its own.
				if (this._setupLocationTask != null)
					DiagLog("Multiple SetupLocation call: _setupLocation already exist.");
				if (scriptAction == null) {
					DiagLog("Attempt to start setup location with null scriptAction action!");
					return;
				}

				// The pushed sequence collects every task the callback queues, including groups
				// from nested Parallel or Sequence calls.
				this.PushSequence();
				try {
					scriptAction();
				} finally {
					// Popping in finally keeps the stack balanced even when the callback throws.
					// PopStack returns null for an empty group, so a callback that queues nothing
					// leaves no setup task.
					this._setupLocationTask = this.PopStack();
				}
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void ChangeLocation(string locationUid) {
			try {
				if (!string.IsNullOrEmpty(locationUid)) {
					var location = this._locationController.GetLocation(locationUid);
					this._location = location;
					// The pending setup group is taken and cleared before the null check. When the
					// uid names no location, the group is therefore dropped and _location becomes
					// null. A null or empty uid leaves both fields untouched.
					var setupTask = this._setupLocationTask;
					this._setupLocationTask = null;
					if (location == null) {
						DiagLog("Location with uid <" + locationUid + "> not found");
					} else {
						var task = this._investigationController
							.CreateChangeLocationInInvestigation(location, setupTask);
						AddTask(task);
					}
				} else {
					DiagLog("locationUid is " + (locationUid == null ? "null" : "empty"));
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		public void ShowLocationCaption(string locationCaptionKey, string timeKey) {
			try {
				// Both keys are resolved through the localization manager and combined with the
				// current location into the info that the UI shows. If no ChangeLocation has run,
				// or the last one found nothing, only an error is logged.
				if (this._location != null) {
					var manager = LocalizationManager.instance;
					var instance = manager.GetString(locationCaptionKey);
					var locationTime = manager.GetString(timeKey);
					var locationInfo = this._locationFactory.CreateLocationInfo(
						this._location,
						locationTime,
						instance);
					var task = this._uiController.CreateShowLocationTime(locationInfo);
					AddTask(task);
				} else {
					DiagLog("location not changed");
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		/// <summary>
		/// Camera.
		/// </summary>
		public void MoveCamera(string entityName, float timeSeconds, float zoom = 0f, float zoomTimeSeconds = -1f) {
			// All arguments go to the camera controller unchanged, and any exception is logged as
			// a plain script error.
			try {
				AddTask(this._cameraController.CreateCameraMoveToView(entityName, timeSeconds, zoom, zoomTimeSeconds));
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		public void CameraTo(string entityName, float speedMultiply = 1f) {
			try {
				// Moves the camera by a speed factor instead of a fixed duration. The default
				// multiplier is 1.
				AddTask(this._cameraController.CreateCameraMoveToViewBySpeed(entityName, speedMultiply));
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		public void InvestigationCompleted() {
			try {
				var task = this._investigationController.CreateInvestigationCompletedTask();
				AddTask(task);
			} catch (InvalidOperationException e) {
				DiagLog(e);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Tasks queued inside the callback are grouped into a parallel composite. When the
		/// callback returns, that composite is added as a single task to the enclosing group; Pop
		/// describes how empty and single-task groups are treated.
		/// </summary>
		public void Parallel(Action scriptAction) {
			try {
				if (scriptAction == null) {
					DiagLog("Attempt to start parallel with null scriptAction action!");
					return;
				}

				PushParallel();
				try {
					scriptAction();
				} finally {
					// Pop in finally keeps the stack balanced even if the callback throws, so
					// later calls do not land in an abandoned group.
					Pop();
				}
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Like Parallel, but the grouped tasks run one after another. Nested inside Parallel, it
		/// lets several steps form one branch.
		/// </summary>
		public void Sequence(Action scriptAction) {
			try {
				if (scriptAction == null) {
					DiagLog("Attempt to start sequence with null scriptAction action!");
					return;
				}

				PushSequence();
				try {
					scriptAction();
				} finally {
					Pop();
				}
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void ShowChapterTitle() {
			try {
				// The current chapter is read when the script call runs, not when the queued task
				// runs.
				var task = this._uiController.CreateShowChapterTitle(this._chapterController.currentChapter);
				AddTask(task);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void ShowInputNameWindow() {
			try {
				// The current player is likewise read at call time.
				var task = this._characterController.CreateShowCharacterInputNameWindow(this._playerController.current, false);
				AddTask(task);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void ActionCompleted() {
			try {
				var task = this._investigationController.CreateActionCompletedTask();
				AddTask(task);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// An open dialog is only logged, and the level is still queued.
		/// </summary>
		public void PlayLevel(bool skipGoals = false) {
			try {
				if (this._dialog != null)
					DiagLog("Attempt to play level during dialog!");

				// Three steps are queued as one unit: show the location screen elements, play the
				// level, then hide them again.
				var seq = new TaskSequence();
				seq.Add(this._investigationController.CreateSetLocationScreenElementsVisibility(true, true), 1f);
				seq.Add(this._gameController.CreatePlayLevel(skipGoals), 1f);
				seq.Add(this._investigationController.CreateSetLocationScreenElementsVisibility(false, false), 1f);
				AddTask(seq);
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		/// <summary>
		/// Zoom camera
		/// </summary>
		/// <param name="zoom">Z</param>
		/// <param name="timeSeconds">T</param>
		public void ZoomCamera(float zoom, float timeSeconds) {
			try {
				AddTask(this._cameraController.CreateCameraZoom(zoom, timeSeconds));
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void SetPlayerCharacter(string characterUid) {
			try {
				AddTask(this._characterController.CreateChangePlayerCharacter(characterUid));
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		public void OfferEnableNotifications() {
			// Settings are read at call time and outside the try block. Missing settings are
			// logged, and nothing is queued.
			IPlayerSettings playerSettings = this._playerController.current.settings;

			if (playerSettings == null) {
				DiagLog("Player settings is not set!");
				return;
			}

			try {
				AddTask(this._notificationController.CreatePushNotificationOfferEnable(playerSettings));
			} catch (Exception e) {
				this.UnexpectedDiagLog(e);
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Receives the animation already resolved by the base Walk, which may be a one-shot setup,
		/// a stored const one, or null. It queues the character controller's walk task and logs any
		/// error.
		/// </summary>
		protected override void DoWalk(string characterUid,
			string toPointUid,
			IEntityAnimation animation,
			float speedMultiply = 1f,
			bool isPlayAnimation = true) {
			try {
				var task = this._characterController.CreateWalkToPoint(
					characterUid,
					toPointUid,
					animation,
					speedMultiply,
					isPlayAnimation);
				AddTask(task);
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		protected override void DoSay(string characterUid,
			string emotionUid,
			string textKey,
			IEntityAnimation animation = null,
			string collocutorUid = null,
			string nameKey = null,
			string collocutorEmotionUid = null,
			bool isPlayAnimation = true) {
			try {
				// Lines are accepted only inside a dialog. Otherwise the call is logged and
				// nothing is queued.
				if (this._dialog != null) {
					var character = this._characterController.GetCharacter(characterUid);
					ICharacter collocutorCharacter = null;
					ICharacterEmotion collocutorEmotion = null;

					// A collocutor emotion is created only when a collocutor is given, so an
					// emotion uid without a collocutor is ignored.
					if (collocutorUid != null) {
						collocutorCharacter = this._characterController.GetCharacter(collocutorUid);
						collocutorEmotion = collocutorEmotionUid != null
							? this._dialogFactory.CreateEmotion(collocutorEmotionUid)
							: null;
					}

					// A missing speaker, or a collocutor that was named but not found, aborts the
					// line with a log, and nothing is added to the dialog.
					if (character == null) {
						DiagLog("Character with uid <" + characterUid + "> not found");
					} else if (collocutorCharacter == null && collocutorUid != null) {
						DiagLog("Collocutor character with uid <" + collocutorUid + "> not found");
					} else {
						var emotion = this._dialogFactory.CreateEmotion(emotionUid);

						var manager = LocalizationManager.instance;
						string text = manager.GetString(textKey);
						// The name key is optional, and null passes a null name to the factory.
						string name = nameKey == null ? null : manager.GetString(nameKey);

						var line = this._dialogFactory.CreateDialogLine(
							this._dialog,
							character,
							animation,
							emotion,
							text,
							collocutorCharacter,
							name,
							collocutorEmotion);
						// The line joins the dialog object now, while showing it is only queued.
						this._dialog.AddLine(line);
						var seq = this._dialogController.CreateShowDialogLine(line, isPlayAnimation);
						AddTask(seq);
					}
				} else {
					DiagLog("Dialog not started");
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		/// <summary>
		/// An empty uid or an unknown character is logged, and nothing is queued. The animation may
		/// be null when no SetupAnim was pending for that entity.
		/// </summary>
		protected override void DoApplyAnim(string characterUid, IEntityAnimation animation) {
			if (string.IsNullOrEmpty(characterUid)) {
				this.DiagLog("ApplyAnim with invalid characterUid: " + characterUid.GetStringRepresentation(false));
				return;
			}

			if (this._characterController.GetCharacter(characterUid) == null) {
				this.DiagLog("Character with uid <" + characterUid + "> not found");
				return;
			}

			var task = _characterController.CreateApplyAnim(characterUid, animation);
			this.AddTask(task);
		}

		/// <summary>
		/// Performs the same checks as DoApplyAnim. By this point the base ResetAnim has already
		/// dropped the stored const animations for this uid.
		/// </summary>
		protected override void DoResetAnim(string characterUid) {
			if (string.IsNullOrEmpty(characterUid)) {
				this.DiagLog("ResetAnim with invalid characterUid: " + characterUid.GetStringRepresentation(false));
				return;
			}

			if (this._characterController.GetCharacter(characterUid) == null) {
				this.DiagLog("Character with uid <" + characterUid + "> not found");
				return;
			}

			var task = this._characterController.CreateResetAnim(characterUid);
			this.AddTask(task);
		}

		/// <summary>
		/// Drops every reference. Tasks already added to the root sequence are left alone, but a
		/// setup group that ChangeLocation never took is disposed here, because no other task
		/// received it.
		/// </summary>
		protected override void DoManagedDispose() {
			this._sequenceStack = null;
			this._characterController = null;
			this._dialogController = null;
			this._dialogFactory = null;
			this._dialog = null;
			this._sceneViewController = null;
			this._locationController = null;
			this._investigationController = null;
			this._uiController = null;
			this._animationController = null;
			this._cameraController = null;
			this._chapterController = null;
			this._commonTaskFactory = null;
			this._playerController = null;
			this._gameController = null;
			this._locationFactory = null;
			this._location = null;
			this._notificationController = null;

			if (this._setupLocationTask != null) {
				this._setupLocationTask.Dispose();
				this._setupLocationTask = null;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Parallel and sequence groups both come from the common task factory as ICompositeTask,
		/// the type the stack holds.
		/// </summary>
		private void PushParallel() => this.Push(this._commonTaskFactory.CreateParallels());

		private void PushSequence() => this.Push(this._commonTaskFactory.CreateSequence<object>());

		private void Push(ICompositeTask<object> value) => this._sequenceStack.Push(value);

		/// <summary>
		/// Returns the top group for use, or null when it should not be used. The root is never
		/// popped: a count of 1 returns null without popping. A null or empty group is popped and
		/// discarded. Example: a Sequence whose callback queues nothing pops a group of size 0,
		/// gets null, and Pop adds nothing.
		/// </summary>
		private ICompositeTask<object> PopStack() {
			if (this._sequenceStack.Count <= 1) {
				this.DiagLog("An unexpected attempt to pop sequence stack up (" + this._sequenceStack.Count + ")!", methodName: "PopStack");
				return null;
			}

			var item = this._sequenceStack.Pop();

			if (item == null) {
				this.DiagLog("An unexpected attempt to pop a null sequence from stack!", methodName: "PopStack");
				return null;
			}

			if (item.size == 0) {
				this.LogInfo("An attempt to pop an empty sequence from stack!", "PopStack");
				return null;
			}

			return item;
		}

		/// <summary>
		/// Adds the popped group as one task to the new top of the stack. A group holding a single
		/// task is still added, with only a log note.
		/// </summary>
		private void Pop() {
			var item = this.PopStack();
			if (item != null) {
				if (item.size == 1)
					this.LogWarn("An attempt to add a sequence that consists with one subtask only!", "Pop");
				AddTask(item);
			}
		}

		/// <summary>
		/// Every queued task passes through here and is added with weight 1f to the top group. A
		/// null task is logged and skipped.
		/// </summary>
		private void AddTask(ITask<object> task) {
			if (task == null) {
				this.DiagLog("An unexpected attempt to add a null task to sequence!", methodName: "AddTask");
				return;
			}

			// Peek never meets an empty stack, because PopStack keeps the root. The null check
			// covers a null group sitting on top.
			var topOfStack = this._sequenceStack.Peek();
			if (topOfStack == null) {
				this.DiagLog("An unexpected sequence stack state: empty!", methodName: "AddTask");
			} else {
				topOfStack.Add(task, 1f);
			}
		}

		/// <summary>
		/// CallerMemberName supplies the API method that caught the exception, and passing it on
		/// keeps that name, not this helper's, in the log line.
		/// </summary>
		private void UnexpectedDiagLog(Exception e,
			[CallerMemberName] string methodName = null) {
			this.DiagLog(e, "Something has gone wrong! An unexpected exception has occurred during ES API !", methodName);
		}

		#endregion

		#region Diagnostic methods

		[Conditional("DEBUG")]
		void ExtTrace(string message) {
		}

		#endregion
	}
}
