/*
 * Keeps the chapter's character models and turns character requests into tasks. Initialize creates
 * the character collection, Setup checks and stores the dependencies, and InitCharacters fills the
 * collection from an array of models. Methods keyed by a character uid look the model up first and
 * throw if it is missing, then delegate to the view task factory. The character with uid "Swifty"
 * takes its name from the current player's mouseName. A PropertyChanged subscription keeps that
 * name in step until the player changes or the controller is disposed.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Window.Input;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Model.Animation;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Character;

namespace Zalrelor.Sherlock.Game.Controller.Character {
    /// <summary>
    /// Контроллер персонажа.
    /// </summary>
    public class CharacterController : Controller, ICharacterController {
        /// <summary>
        /// Null until Initialize runs and null again after disposal.
        /// </summary>
        public ICharacters characters {
            get {
                return this._characters;
            }
		}

		override protected Diagnostic.Logging.LogSection defaultLogSection {
            get {
                return Diagnostic.Logging.LogSection.Character;
            }
        }

		/// <summary>
		/// These three are shared controllers, not owned: disposal drops the references without
		/// disposing them.
		/// </summary>
		private ISceneViewController _sceneViewController = null;
		private IWindowController _windowController = null;
		private IPlayerController _playerController = null;

		[DisposeMode(DisposeModeType.Required)]
        private ICharacterFactory _characterFactory = null;
		[DisposeMode(DisposeModeType.Required)]
		private ICharacterViewTaskFactory _characterViewTaskFactory = null;
		[DisposeMode(DisposeModeType.Required)]
        private ICharacters _characters = null;

		[DisposeMode(DisposeModeType.Required)]
		private IUIInputNameWindow _inputNameWindow = null;
		[DisposeMode(DisposeModeType.Required)]
		private ICharacterTaskFactory _characterTaskFactory;


        /// <summary>
        /// Every argument is checked before any field is assigned, so a null throws
        /// ArgumentNullException and leaves the controller unconfigured; SetupComplete runs only
        /// after all six are stored.
        /// </summary>
        public void Setup(
			IWindowController windowController,
			ISceneViewController sceneViewController,
			IPlayerController playerController,
            ICharacterFactory characterFactory,
			ICharacterViewTaskFactory characterViewTaskFactory,
			ICharacterTaskFactory characterTaskFactory) {

			if (windowController == null) {
				throw new ArgumentNullException("windowController"); 
			}

			if (sceneViewController == null) {
				throw new ArgumentNullException("sceneViewController"); 
			}

			if (playerController == null) {
				throw new ArgumentNullException("playerController"); 
			}

			if (characterFactory == null) {
				throw new ArgumentNullException("characterFactory"); 
			}

			if (characterViewTaskFactory == null) {
				throw new ArgumentNullException("characterViewTaskFactory"); 
			}

			if (characterTaskFactory == null) {
				throw new ArgumentNullException("characterTaskFactory"); 
			}

			this._sceneViewController = sceneViewController;
            this._characterFactory = characterFactory;
			this._characterViewTaskFactory = characterViewTaskFactory;
			this._windowController = windowController;
			this._playerController = playerController;
			this._characterTaskFactory = characterTaskFactory;

			this.SetupComplete();
		}

        public void InitCharacters(ICharacter[] models) {
            // An empty array is rejected like null, so initialising with no characters throws.
            if (models == null || models.Length == 0) {
                throw new ArgumentNullOrEmptyException("models", models);
            }

            this.ClearCharacters();

			var player = this._playerController.current;

			// The handler is removed before the loop so that calling InitCharacters again does not
			// attach a second copy; removal through a new delegate works because delegates with
			// the same target and method compare equal.
			if (player != null) {
				player.PropertyChanged -= new PropertyChangedEventHandler(this.OnPlayerPropertyChanged);
			}

            ICharacter model;
			var n = models.Length;

            for (var i = 0; i < n; i++) {
                model = models[i];

                this._characters.AddCharacter(model);

				// Only the "Swifty" model is renamed, and only when a player exists: its
				// localizedName becomes the player's mouseName, and the player is watched for
				// later changes. If several models share that uid, each one adds the handler
				// again.
				if (model.uid == "Swifty" && player != null) {
					model.localizedName = player.mouseName;
					player.PropertyChanged += new PropertyChangedEventHandler(this.OnPlayerPropertyChanged);
				}
            }
        }

        public void ClearCharacters() {
            this._characters.Dispose();
        }

        /// <summary>
        /// A null or empty uid throws; an unknown uid returns whatever the collection gives back,
        /// and the callers below treat null as not found.
        /// </summary>
        public ICharacter GetCharacter(string uid) {
            if (string.IsNullOrEmpty(uid)) {
                throw new ArgumentNullOrEmptyException("uid", uid);
            }

			return this._characters.GetCharacter(uid);
        }

		/// <summary>
		/// Создать задачу для смены кукловода
		/// </summary>
		public ITask<object> CreateChangePlayerCharacter(string characterUid) {
			// Only the uid's presence is checked here; whether a character with that uid exists is
			// left to the task.
			if (string.IsNullOrEmpty(characterUid)) {
				throw new ArgumentNullOrEmptyException("characterUid", characterUid);
			}

			return this._characterTaskFactory.CreateChangePlayerCharacter(characterUid);
		}

		/// <summary>
		/// Создать задачу для перемещения персонажа в точку
		/// </summary>
		/// <param name="characterUid">UID персонажа</param>
		/// <param name="pointUid">UID точки</param>
		/// <param name="animation">Параметры анимации</param>
		/// <param name="speedMultiply">Множитель скорости</param>
		/// <param name="isPlayAnimation">Анимация проигрывается во время перемещения</param>
		public ITask<object> CreateWalkToPoint(string characterUid, string pointUid,
			IEntityAnimation animation = null, float speedMultiply = 1,
			bool isPlayAnimation = true) {

			// Null and empty uids throw different exception types, ArgumentNullException and
			// ArgumentException, before any lookup is done.
			if (characterUid == null) {
				throw new ArgumentNullException("characterUid");
			}

			if (characterUid == string.Empty) {
				throw new ArgumentException("Can't be empty.", "characterUid");
			}

			if (pointUid == null) {
				throw new ArgumentNullException("pointUid");
			}

			if (pointUid == string.Empty) {
				throw new ArgumentException("Can't be empty.", "pointUid");
			}

			// Looking the model up here means a missing character fails with
			// InvalidOperationException when the task is created, not when it runs.
			var character = this.GetCharacter(characterUid);

			if (character == null) {
				throw new InvalidOperationException("Character " + characterUid + " not found.");
			}

			return this._characterViewTaskFactory.CreateWalkToPoint(character, pointUid, animation, speedMultiply, isPlayAnimation);
		}

		/// <summary>
		/// Переместить персонажа в точку
		/// </summary>
		/// <param name="characterUid">UID персонажа</param>
		/// <param name="pointUid">UID точки</param>
		/// <param name="onComplete">Действие, вызываемое после выполнения перемещения</param>
		public void WalkToPoint(string characterUid, string pointUid,
			MoveDidCompleteCallback onComplete = null) {
			
			// Uses the defaults of no animation, speed multiplier 1 and animation playing; invalid
			// uids throw from CreateWalkToPoint before anything runs.
			var task = this.CreateWalkToPoint(characterUid, pointUid);

			// The callback is adapted to the task completion delegate through its Invoke method;
			// with no callback the task runs with null, and nobody is notified.
			this.ExecuteTask(task, onComplete == null ? null : new TaskDidExecuteCallback<ITask<object>, object>(onComplete.Invoke));
		}

		/// <summary>
		/// Создать задачу для проигрывания анимации персонажа.
		/// </summary>
		/// <param name="characterUid">UID персонажа</param>
		/// <param name="animation">Анимация</param>
		public ITask<object> CreateApplyAnim(string characterUid,
			IEntityAnimation animation = null) {
			
			if (characterUid == null) {
				throw new ArgumentNullException("characterUid");
			}

			if (characterUid == string.Empty) {
				throw new ArgumentException("Can't be empty.", "characterUid");
			}

			// Same argument and lookup rules as CreateWalkToPoint.
			var character = this.GetCharacter(characterUid);

			if (character == null) {
				throw new InvalidOperationException("Character " + characterUid + " not found.");
			}

			return this._characterViewTaskFactory.CreateApplyAnim(character, animation);
        }

		/// <summary>
		/// Создать задачу для сброса анимации персонажа.
		/// </summary>
		/// <param name="characterUid">UID персонажа</param>
		public ITask<object> CreateResetAnim(string characterUid) {
			if (characterUid == null) {
				throw new ArgumentNullException("characterUid");
			}

			if (characterUid == string.Empty) {
				throw new ArgumentException("Can't be empty.", "characterUid");
			}

			var character = this.GetCharacter(characterUid);

			if (character == null) {
				throw new InvalidOperationException("Character " + characterUid + " not found.");
			}

			return this._characterViewTaskFactory.CreateResetAnim(character);
        }

		/// <summary>
		/// Создать задачу для перемещения по точкам.
		/// </summary>
		/// <param name="positions">Точки движения</param>
        public ITask<object> CreateCharacterMove(Vector3[] positions,
			ICharacter character,
			IEntityAnimation animation = null) {
			if (character == null) {
				throw new ArgumentNullException("character");
			}

			// The view is resolved now through GetView, so a missing scene view or character view
			// throws when the task is built.
			return this._characterViewTaskFactory.CreateCharacterMove(
				positions,
                GetView(character.uid));
        }

		/// <summary>
		/// Создать задачу показа окна для ввода имени.
		/// </summary>
		public ITask<object> CreateShowCharacterInputNameWindow(IPlayer player, bool isCancellable) {
			// The input window is created from its prefab on first use and reused by every later
			// task until disposal.
			if (this._inputNameWindow == null) {
				this._inputNameWindow = this.CreateWindowFromPrefab<IUIInputNameWindow>(this._windowController, this._windowController.prefabProvider.inputName);
			}

			return this._characterViewTaskFactory.CreateShowCharacterInputNameWindow(player, this._inputNameWindow, isCancellable);
        }

        /// <summary>
        /// The collection must exist before InitCharacters, GetCharacter or ClearCharacters are
        /// used, because they call into it without a null check.
        /// </summary>
        override protected void Initialize() {
            this._characters = this._characterFactory.CreateCharacters();

            base.Initialize();
        }

        /// <summary>
        /// Instead of returning null, this throws NullReferenceException naming the missing piece,
        /// either the scene view or the character view.
        /// </summary>
        protected IIsoCharacterView GetView([JetBrains.Annotations.NotNull]string characterUid) {
			var sceneView = this._sceneViewController.view;

			if (sceneView == null) {
				throw new NullReferenceException("sceneView");
			}

            var view = sceneView.GetView<IIsoCharacterView>(characterUid);

            if (view == null) {
				throw new NullReferenceException("view");
			}

            return view;
        }

        /// <summary>
        /// Owned factories, the character collection and the input window are disposed; the shared
        /// controllers are only dropped.
        /// </summary>
        override protected void DoManagedDispose() {
            this._sceneViewController = null;

            if (this._characterFactory != null) {
                this._characterFactory.Dispose();
                this._characterFactory = null;
            }

            if (this._characterViewTaskFactory != null) {
                this._characterViewTaskFactory.Dispose();
                this._characterViewTaskFactory = null;
            }

            if (this._characters != null) {
                this._characters.Dispose();
                this._characters = null;
            }

			if (this._inputNameWindow != null) {
				this._inputNameWindow.Dispose();
				this._inputNameWindow = null;
			}

			this._windowController = null;

			// The player subscription is removed while _playerController is still set, because the
			// current player is reached through it; clearing the field first would leave the
			// handler attached.
			if (this._playerController != null && this._playerController.current != null) {
				this._playerController.current.PropertyChanged -= new PropertyChangedEventHandler(this.OnPlayerPropertyChanged);
			}

			this._playerController = null;

			if (this._characterTaskFactory != null) {
				this._characterTaskFactory.Dispose();
				this._characterTaskFactory = null;
			}
        }

		/// <summary>
		/// If the event comes from something other than the current player, or the "Swifty"
		/// character cannot be found, the handler unsubscribes itself from the sender and does
		/// nothing else.
		/// </summary>
		private void OnPlayerPropertyChanged(object sender, PropertyChangedEventArgs e) {
			var player = this._playerController != null ? this._playerController.current : null;
			var character = player != null ? this.GetCharacter("Swifty") : null;

			if (player != sender || character == null) {
				var bindableModel = sender as IBindableModel;

				if (bindableModel != null) {
					bindableModel.PropertyChanged -= new PropertyChangedEventHandler(this.OnPlayerPropertyChanged);
				}

				return;
			}

			// Only mouseName changes are mirrored: if the player's mouseName becomes "Pip", the
			// "Swifty" character's localizedName is set to "Pip"; other property names are
			// ignored.
			switch(e.PropertyName) {
				case "mouseName":
					character.localizedName = player.mouseName;
					break;
			}
		}
    }
}
