/*
 * Top-level application controller exposing its ApplicationControllerState, from Uninitialized
 * through ShutingDown, and the application model. Setup takes every dependency in one call:
 * update, time, audio, video and state managers, an init entity behaviour, dependency injection,
 * the model and two task factories, a coroutine runner and an init reference provider.
 */
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
	public interface IApplicationController : IController
	{
		ApplicationControllerState state { get; }
		IApplication application { get; }

		void Setup([NotNull] IUpdateManager updateManager,
			[NotNull] ITimeManager timeManager,
			[NotNull] IAudioManager audioManager,
			[NotNull] IVideoManager videoManager,
			[NotNull] IApplicationStateManager stateManager,
			[NotNull] IEntityBehaviour appInitComponent,
			[NotNull] IDependencyInjection dependencyInjection,
			[NotNull] IApplicationModelFactory modelFactory,
			[NotNull] IApplicationTaskFactory applicationTaskFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] ICoroutineRunner coroutineRunner,
			[NotNull] IInitReferenceProvider initReferenceProvider);

		void Run();

		/// <summary>
		/// Unlike IApplicationTaskFactory.CreateShowRateApp, this takes no window argument.
		/// </summary>
		ITask<object> CreateShowRateApp();
	}
}
