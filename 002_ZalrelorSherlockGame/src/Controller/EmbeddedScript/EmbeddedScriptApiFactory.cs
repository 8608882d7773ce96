/*
 * Creates an EmbeddedScriptApi for one task sequence by resolving sixteen controller and factory
 * services from the dependency injection container. Each call builds a new API and performs every
 * Resolve again, so the API gets whatever the container supplies at that moment. The sequence is
 * the only value the caller provides, and it is checked for null before any service is resolved.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript {
	/// <summary>
	/// Builds script APIs over the game controllers; they are resolved when an API is made, so the
	/// factory can exist before the controllers are set up.
	/// </summary>
	public class EmbeddedScriptApiFactory : FactoryByDependencyInjection, IEmbeddedScriptApiFactory {
		/// <summary>
		/// The container is passed to the base class, and the Resolve calls below go through it.
		/// </summary>
		public EmbeddedScriptApiFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection) {
		}

		public IEmbeddedScriptApi CreateApi(ITaskSequence<object> sequence) {
			if (sequence == null) throw new ArgumentNullException(nameof(sequence));

			// Arguments are positional and must follow the order of the EmbeddedScriptApi
			// constructor: the sequence first, then the sixteen services.
			return new EmbeddedScriptApi(sequence,
				this.Resolve<ICharacterController>(),
				this.Resolve<IDialogController>(),
				this.Resolve<IDialogFactory>(),
				this.Resolve<IAnimationModelFactory>(),
				this.Resolve<ISceneViewController>(),
				this.Resolve<IAnimationController>(),
				this.Resolve<ILocationController>(),
				this.Resolve<IInvestigationController>(),
				this.Resolve<IUIController>(),
				this.Resolve<ICameraController>(),
				this.Resolve<IChapterContoller>(),
				this.Resolve<IPlayerController>(),
				this.Resolve<IGameController>(),
				this.Resolve<IPushNotificationController>(),
				this.Resolve<ICommonTaskFactory>(),
				this.Resolve<ILocationFactory>());
		}

		/// <summary>
		/// Empty, because the factory keeps no state of its own besides the container it passed to
		/// the base class.
		/// </summary>
		protected override void DoManagedDispose() {
		}
	}
}
