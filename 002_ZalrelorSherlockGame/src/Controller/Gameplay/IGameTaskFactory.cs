/*
 * Declares the factory that builds each step of a level's flow as an ITask whose result type is
 * that step's outcome. Starting a level or a game yields an IGameplay, and the pre-game step
 * yields GameParams. The start, exit and purchase windows yield their close data or an
 * AlertOption, and the remaining steps yield a plain object. The IGameplay produced by
 * CreateStartLevel or CreateStartGame is the input that CreateStartGameplay,
 * CreateShowExitLevelWindow and CreateKitOfMovesExtendedCheckout take.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameTaskFactory : IFactory
    {
        /// <summary>
        /// The player must be non-null, while the trigger storage may be null; omitting
        /// playLevelParams passes default(PlayLevelParams). This return and CreatePlayLevel's are
        /// the only ones here without a NotNull annotation.
        /// </summary>
        ITask<IGameplay> CreateStartLevel([NotNull] IPlayer player,
            [CanBeNull] IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = default);

        [NotNull]
        ITask<object> CreateStartGameplay([NotNull] IGameplay gameplay);

        /// <summary>
        /// Boosters come as two separate non-null lists, active and passive, alongside the level
        /// number; the data layer falls back to LevelDataLayer.Default when omitted.
        /// </summary>
        [NotNull]
        ITask<GameParams> CreatePreGame(
            [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters,
            [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters, int level,
            LevelDataLayer levelDataLayer = LevelDataLayer.Default);

        [NotNull]
        ITask<IGameplay> CreateStartGame([NotNull] IGameParams gameParams, [CanBeNull] IGameplayTriggerStorage triggerStorage,
            PlayLevelParams playLevelParams = default);

        [NotNull]
        ITask<object> CreateShowGame([NotNull] IGameBackgroundAsset backgroundAsset, [NotNull] IGameParams gameParams);

        [NotNull]
        ITask<StartLevelWindowCloseData> CreateShowStartLevelWindow([NotNull] IGameParams gameParams,
            [NotNull] IUIStartLevelWindow window,
            StartLevelWindowState windowState = StartLevelWindowState.Normal);

        /// <summary>
        /// The goal list is annotated both NotNull and NotEmpty, so callers are expected to pass at
        /// least one goal.
        /// </summary>
        [NotNull]
        ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow([NotNull] IUIExitLevelWindow window,
            [NotNull] [NotEmpty] IModelList<IGoal> goals, [NotNull] IGameplay gameplay,
            bool isUnlimitedLivesActive, bool isBoosterUsed);

        [NotNull]
        ITask<AlertOption> CreateShowBoosterPurchase([NotNull] IUIBoosterPurchaseWindow window,
            [NotNull] IBoosterProduct boosterProduct, [NotNull] IGameParams gameParams);

        /// <summary>
        /// Shares its first four parameters with CreateCompleteLevel; the fail path adds a
        /// FinishGameReason where the complete path adds a bonus coin count.
        /// </summary>
        [NotNull]
        ITask<object> CreateFailLevelTask([NotNull] IGame game, [NotNull] IGameParams gameParams,
            [NotNull] IFinishGameHandler handler, int moves, FinishGameReason reason);

        [NotNull]
        ITask<object> CreateCompleteLevel([NotNull] IGame game, [NotNull] IGameParams gameParams,
            [NotNull] IFinishGameHandler handler, int moves, int bonusCoins);

        ITask<object> CreatePlayLevel(PlayLevelParams playLevelParams);

        [NotNull]
        ITask<object> CreateKitOfMovesExtendedCheckout([NotNull] IGameplay gameplay,
            [NotNull] IKitOfMovesExtendedProduct product);

        [NotNull]
        ITask<object> CreatePrepareGameplayAssets([NotNull] IGameParams gameParams);
    }
}
