/*
 * Shows the name input window and saves the entered name. Setup stores the player and the cancel
 * flag and hands the window to the base class, and DoSetupWindow fills the window and listens to
 * its OK button. A click sends the trimmed text to the game service. A successful reply writes the
 * name to the player and closes the window, an error fails the task, and OnComplete removes the OK
 * listener.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Input;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Character {
	/// <summary>
	/// Задача показа окна для ввода имени.
	/// </summary>
	public class ShowCharacterInputNameWindowTask : ShowWindowTask<IUIInputNameWindow> {
		override protected string errorDomain {
			get {
				return CharacterErrorCode.domain;
			}
		}

		override protected Diagnostic.Logging.LogSection defaultLogSection {
			get {
				return Diagnostic.Logging.LogSection.Character;
			}
		}

		private IPlayer _player = null;
		private IGameService _gameService = null;
		private bool _isCancelable = false;

		/// <summary>
		/// Holds the name that was sent to the service, so the reply saves exactly that value even
		/// if the input text changes while waiting.
		/// </summary>
		private string _mouseName = null;

		public ShowCharacterInputNameWindowTask(
			IWindowController windowController,
			[JetBrains.Annotations.NotNull]IAudioController audioController,
			[JetBrains.Annotations.NotNull]IUIAnimationFactory uiAnimationFactory,
			IGameService gameService) : base(windowController, audioController,
											uiAnimationFactory) {
			if (gameService == null) {
				throw new System.ArgumentNullException("gameService");
			}

			this._gameService = gameService;
		}

		public void Setup(IPlayer player, IUIInputNameWindow window, bool isCancelable) {
			if (player == null) {
				throw new System.ArgumentNullException("player");
			}

			this._player = player;
			this._isCancelable = isCancelable;
			this.SetupComplete(window);
		}

		override protected ITask<object> CreatePrepareTask() {
			return null;
		}

		override protected void DoSetupWindow() {
			this._window.Setup(this._player, this._isCancelable);
			this._window.okButton.AddTriggerCallback(new TriggerDidExecuteCallback(this.OkButtonClicked));
		}

		/// <summary>
		/// The listener is removed because the window is cached and reused by later tasks; a
		/// leftover callback would call into this finished task.
		/// </summary>
		override protected void OnComplete() {
			this._window.okButton.RemoveTriggerCallback(new TriggerDidExecuteCallback(this.OkButtonClicked));

			base.OnComplete();
		}

		override protected void DoManagedDispose() {
			this._window = null;
			this._player = null;
			this._gameService = null;
		}

		private void OkButtonClicked(ITrigger trigger) {
            // Clicks outside the working phase are ignored; the text is trimmed, so "  Name  " is
            // sent as "Name".
            if (this.isWorkingPhase) {
				this._mouseName = this._window.nameInput.text.Trim();
                this._gameService.SetMouseName(this._mouseName, this.OnSetMouseName);
            }
		}

		private void OnSetMouseName(IResult setResult) {
            // A reply that arrives after the task has left its working phase is dropped, so the
            // player is not changed then.
            if (this.isWorkingPhase) {
                var setError = setResult.error;

                if (setError == null) {
					this._player.mouseName = this._mouseName;
                    this.Close();
                } else {
                    this.Fail(setError);
                }
            }
		}
    }
}
