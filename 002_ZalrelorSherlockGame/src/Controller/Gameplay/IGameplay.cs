/*
 * Declares a running level session that is disposable and also implements IActivateBooster and
 * IStopGameplay. Setup receives the game, its params, an object pool and an optional trigger
 * storage. The session then exposes whether it is paused, whether the field is idle, the turn
 * count and its GameState. It also accepts added moves, combo bonuses and requests to finish the
 * game.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Pool;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplay : System.IDisposable, IActivateBooster, IStopGameplay
    {
        IGameParams gameParams { get; }

        bool isPaused { get; }
        bool isFieldIdle { get; }
        int turnCount { get; }

        GameState state { get; }

        void Setup([NotNull] IGame game, [NotNull] IGameParams gameParams, [NotNull] IGameObjectPool gameObjectPool,
            [CanBeNull] IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = default);

        void Start();

        /// <summary>
        /// Pause requires a non-null owner and a non-empty reason, whereas Resume below accepts a
        /// null owner; callerMethodName defaults to null when omitted.
        /// </summary>
        void Pause([NotNull] object owner, [NotNull, NotEmpty] string reason, string callerMethodName = null);

        void Resume([CanBeNull] object owner, [NotNull, NotEmpty] string reason, string callerMethodName = null);

        void RequestFinishGame(FinishGameReason reason);

        void AddMoves(int count, ItemAcquireContext context);

        void AddBonus([NotNull, NotEmpty] ComboType[] list, ItemAcquireContext context);

        bool CheckIfAnimationRunning(AnimationId animationId);

        void SetTutorialParams(bool isRunning, bool isStepInProgress);
    }
}
