/*
 * Declares the level controller, which joins booster activation, gameplay stopping, view control
 * and checkout of extended move kits into one contract. Setup receives twelve collaborators in one
 * call. Callers can observe swaps, state changes and idle field through triggers and flags.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameController :
        IController,
        IDisposable,
        IGameViewController,
        IActivateBooster,
        IStopGameplay,
        IPurchaseCheckout<IKitOfMovesExtendedProduct>
    {
        ITrigger swapTrigger { get; }
        
        ITrigger stateTrigger { get; }
        
        ITrigger fieldIdleTrigger { get; }

        IGameplay gameplay { get; }

        bool isPlaying { get; }

        bool isFieldIdle { get; }
        
        /// <summary>
        /// Holds one of the GameState values.
        /// </summary>
        GameState gameState { get; }

        void Setup(
            [NotNull] IPlayerController playerController,
            [NotNull] IWindowController windowController,
            [NotNull] IPurchaseController purchaseController,
            [NotNull] IOptionsController optionsController,
            [NotNull] IUpdateManager updateManager,
            [NotNull] IGameService gameService,
            [NotNull] IGameFactory gameFactory,
            [NotNull] IGameTaskFactory taskFactory,
            [NotNull] IGameViewTaskFactory gameTaskFactory,
            [NotNull] ICommonFactory commonFactory,   
            [NotNull] IGameView gameView,
            [NotNull] IErrorHandler errorHandler);

        void ClaimPlay();

        /// <summary>
        /// Play may receive level parameters and a callback that gets the finished
        /// ITask&lt;IGameplay&gt; task and its gameplay result.
        /// </summary>
        void Play(
            PlayLevelParams playLevelParams = default,
            TaskDidExecuteCallback<ITask<IGameplay>, IGameplay> onComplete = null);

        /// <summary>
        /// Unlike Play, this returns a task for a caller to run; skipGoals is the same flag that
        /// IEmbeddedScriptApi.PlayLevel takes.
        /// </summary>
        ITask<object> CreatePlayLevel(bool skipGoals = false);

        void ExitLevel();
        
        /// <summary>
        /// The tutorial notifications come in start and complete pairs, for the whole tutorial and
        /// for each step.
        /// </summary>
        void OnTutorialStarted();
        
        void OnTutorialCompleted();
        
        void OnTutorialStepStarted();
        
        void OnTutorialStepCompleted();
        
        bool CheckIfAnimationRunning(AnimationId animationId);
    }
}
