/*
 * Declares a factory that creates the state-side gameplay systems: tutorial and bonus locks,
 * game-state initialize, switch and notify, booster and bonus application, target selection,
 * element building and replacing, casket handling, hits, animation locks and move grants. Each
 * Create method returns one system behind its own interface, and most take no arguments. Through
 * IDisposable and IDestroyFactory the factory also has a teardown side, so its owner disposes it
 * when done with it.
 */
#nullable enable
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Leave;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Extends the same three base interfaces as IGameSystemFactory, so code that only needs
    /// creation or teardown can treat both factories alike.
    /// </summary>
    public interface IGameStateSystemFactory : IFactory, System.IDisposable, IDestroyFactory
    {
        ITutorialLockSystem CreateTutorialLock();

        IApplyBonusLockSystem CreateApplyBonusLock();

        IGameStateInitializeSystem CreateGameStateInitialize();

        IGameStateSwitchSystem CreateGameStateSwitch();

        IRequestPlayingGameStateSystem CreateRequestPlayingGameState();

        /// <summary>
        /// The only member here that takes the Contexts aggregate. It is also the only one that
        /// returns a concrete StateEventSystems type rather than an interface, so callers depend on
        /// that class's members directly.
        /// </summary>
        StateEventSystems CreateStateEvent(Contexts contexts);

        IUIUpdateSystem CreateUIUpdate();

        /// <summary>
        /// Takes the IGameParams at creation, so the caller decides which parameter set the
        /// resulting system receives.
        /// </summary>
        IInitializeGameParamsSystem CreateInitializeGameParams(IGameParams gameParams);

        IPassiveBoosterApplySystem CreatePassiveBoosterApply();

        IActivateActiveBoosterSystem CreateActivateActiveBooster();

        ISwitchStateIntentSystem CreateSwitchStateIntentSystem();

        IApplyBonusSystem CreateApplyBonus();

        ISelectTargetSystem CreateDefaultSelectTarget();

        IBuildElementSystem CreateBuildElement();

        IReplaceElementSystem CreateReplaceElement();

        ILockLeaveOutOfMovesStateSystem CreateLockLeaveOutOfMovesState();

        IActivateCasketSystem CreateActivateCasket();

        ICancelCasketSelectTargetSystem CreateCancelCasketSelectTarget();

        IDeferredHitSystem CreateDeferredHit();

        IDestroyProcessedHitIntentSystem CreateDestroyProcessedHitIntent();

        IAnimationEarlyUnlockSystem CreateAnimationEarlyUnlock();

        IAnimationFieldFallLockSystem CreateAnimationFieldFallLock();

        IHitAppliedCleanupSystem CreateHitAppliedCleanup();

        ILeavePauseSystem CreateLeavePause();

        IAdditionalMovesSystem CreateAdditionalMoves();

        IAddMovesSystem CreateAddMoves();

        /// <summary>
        /// The trigger is declared nullable under #nullable enable, so callers may pass null and
        /// the returned system has to cope with having no trigger.
        /// </summary>
        IGameStateNotifySystem CreateGameStateNotify(ITriggerable? gameStateTrigger);

        IBonusMovesActivationIntentSystem CreateBonusMoveActivationIntent();

        IBonusMovesCancelActivationSystem CreateBonusMoveCancelActivation();
    }
}
