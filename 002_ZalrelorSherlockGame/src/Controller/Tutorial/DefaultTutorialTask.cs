/*
 * Tutorial task that adds nothing of its own: the constructor hands all six dependencies to
 * TutorialTask unchanged, and Setup is the only configuration step.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public class DefaultTutorialTask : TutorialTask
    {
        public DefaultTutorialTask([NotNull] ITutorialController tutorialController,
            [NotNull] IGameController gameController, [NotNull] IInputController inputController,
            [NotNull] IUpdateManager updateManager, [NotNull] ITutorialModelFactory modelFactory,
            [NotNull] IGameService gameService)
            : base(tutorialController, gameController, inputController, updateManager, modelFactory, gameService)
        {
        }

		/// <summary>
		/// Passes the tutorial data straight to the base SetupComplete overload that takes
		/// TutorialData.
		/// </summary>
		public void Setup([NotNull] TutorialData data)
		{
            SetupComplete(data);
		}
	}
}
