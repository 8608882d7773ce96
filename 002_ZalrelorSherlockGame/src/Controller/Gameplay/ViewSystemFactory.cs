/*
 * Builds the view-side entity systems for gameplay rendering, field layout, sound, sorting, UI
 * updates and view cleanup. Each system is constructed from the state, game, view and animation
 * contexts kept from the constructor, plus per-call arguments. Object manager, camera, view
 * factory, sound factory and error handler are resolved through the base dependency injection at
 * each call rather than stored. Because all systems from one instance share the same contexts,
 * they read and write the same entity data. Disposal only clears the stored references.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Idle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sorting;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <seealso cref="IViewSystemFactory" />
    public class ViewSystemFactory : FactoryByDependencyInjection, IViewSystemFactory, IDestroyFactory
    {
        private IGameplayAnimationFactory _animationFactory;
        private IGameUIController _gameUIController;

        /// <summary>
        /// Shared entity contexts handed to almost every created system; they are the only link
        /// between the systems this factory builds.
        /// </summary>
        private GameContext _gameContext;
        private ViewContext _viewContext;
        private AnimationContext _animationContext;
        private StateContext _stateContext;

        /// <summary>
        /// The dependency injection goes to the base class, which provides Resolve for services
        /// looked up at creation time.
        /// </summary>
        public ViewSystemFactory(
            [NotNull] IGameUIController gameUIController,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
            if (gameUIController == null)
            {
                throw new ArgumentNullException(nameof(gameUIController));
            }
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            this._gameUIController = gameUIController;

            this._animationFactory = animationFactory;
            this._stateContext = stateContext;
            this._gameContext = gameContext;
            this._viewContext = viewContext;
            this._animationContext = animationContext;
        }

        /// <summary>
        /// The move counter system reads from the game and state contexts and writes to the given
        /// panel, so the panel must not be null.
        /// </summary>
        public IUIMoveCountUpdateSystem CreateUIUpdate(IUIGamePanel gamePanel)
        {
            if (gamePanel == null)
            {
                throw new ArgumentNullException(nameof(gamePanel));
            }

            return new UIMoveCountUpdateSystem(
                gamePanel, this._gameContext, this._stateContext);
        }

        /// <summary>
        /// The camera is resolved on every call; isEditor defaults to false and is passed through
        /// unchanged, letting editor use share this factory.
        /// </summary>
        public IFieldPositionSystem CreateFieldPosition(
            IFieldView fieldView, bool isEditor = false)
            => new FieldPositionSystem(fieldView, this.Resolve<IGameCamera>(),
                                       this._gameContext, this._stateContext,
                                       isEditor);

        /// <summary>
        /// The background system gets the state and game contexts, in that order, along with the
        /// given background.
        /// </summary>
        public IFieldBackgroundViewSystem CreateFieldBackgroundView(IFieldBackground fieldBackground)
            => new FieldBackgroundViewSystem(fieldBackground,
                                             this._stateContext,
                                             this._gameContext);

        public IBonusActivationFieldViewActiveLockSystem CreateBonusActivationFieldViewActiveLock()
            => new BonusActivationFieldViewActiveLockSystem(this._stateContext,
                                                            this._viewContext);

        /// <summary>
        /// Options and game params must be non-null; the field view is passed as given, and the
        /// popup system also receives the game UI controller stored by the constructor.
        /// </summary>
        public IShowLevelCompletePopupSystem CreateShowLevelCompletePopup(
            IFieldView fieldView, IOptions options, IGameParams gameParams)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            if (gameParams == null)
            {
                throw new ArgumentNullException(nameof(gameParams));
            }

            return new ShowLevelCompletePopupSystem(
                this._gameUIController,
                options,
                fieldView,
                gameParams,
                this._stateContext,
                this._viewContext);
        }

        public IShowBonusActivationCompletedSystem CreateShowBonusActivationCompleted(
            IOptions options, IGameParams gameParams)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            if (gameParams == null)
            {
                throw new ArgumentNullException(nameof(gameParams));
            }

            return new ShowBonusActivationCompletedSystem(
                this._stateContext, this._viewContext);
        }

        public ILevelCompletedChangeStateLockSystem CreateLevelCompletedChangeStateLock()
            => new LevelCompletedChangeStateLockSystem(this._stateContext);

        /// <summary>
        /// The hide system holds the field view directly, so a null view is rejected here rather
        /// than later inside the system.
        /// </summary>
        public IHideFieldViewSystem CreateHideFieldView(IFieldView fieldView)
        {
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }

            return new HideFieldViewSystem(fieldView, this._viewContext);
        }

        /// <summary>
        /// Unlike most systems here, this one also gets the animation factory and animation
        /// context, together with the play level params, for showing the goals window.
        /// </summary>
        public IShowLevelGoalsWindowSystem CreateShowLevelGoalsWindow(
            IGameViewController gameViewController, IGameParams gameParams,
            PlayLevelParams playLevelParams)
        {
            if (gameViewController == null)
            {
                throw new ArgumentNullException(nameof(gameViewController));
            }
            if (gameParams == null)
            {
                throw new ArgumentNullException(nameof(gameParams));
            }

            return new ShowLevelGoalsWindowSystem(gameViewController,
                                                  this._animationFactory,
                                                  this._stateContext,
                                                  this._animationContext,
                                                  gameParams,
                                                  playLevelParams);
        }

        /// <summary>
        /// The object manager and gameplay view factory are resolved per call, so each conveyor
        /// view system gets whatever instances the container returns at that moment.
        /// </summary>
        public ISetupConveyorViewSystem CreateSetupConveyorView()
            => new SetupConveyorViewSystem(this.Resolve<IObjectManager>(),
                                           this.Resolve<IGameplayViewFactory>(),
                                           this._gameContext,
                                           this._viewContext);

        public IConveyorStopLockSystem CreateConveyorStopLock()
            => new ConveyorStopLockSystem(this._gameContext, this._stateContext);

        public ISortingElementViewSystem CreateSortingElementView()
            => new SortingElementViewSystem(this.Resolve<IObjectManager>(),
                                            this._gameContext, this._viewContext);

        /// <summary>
        /// Element views are added under the given field view, using the resolved object manager
        /// and view factory.
        /// </summary>
        public IAddGameElementViewSystem CreateAddGameElementView(IFieldView fieldView)
            => new AddGameElementViewSystem(this.Resolve<IObjectManager>(),
                                            this.Resolve<IGameplayViewFactory>(),
                                            fieldView,
                                            this._viewContext,
                                            this._gameContext);

        public IAddViewGameEntitySystem CreateAddViewGameEntity()
            => new AddViewGameEntitySystem(this._gameContext, this._viewContext);

        public IUpdateGameElementViewSystem CreateUpdateGameElementView()
            => new UpdateGameElementViewSystem(this._viewContext);

        public IGenerateGameElementViewStateSystem CreateGenerateGameElementViewState()
            => new GenerateGameElementViewStateSystem(this._viewContext, this._gameContext);

        /// <summary>
        /// Removal needs the view factory as well as the object manager, so views go back through
        /// the same factory that created them.
        /// </summary>
        public IRemoveViewSystem CreateRemoveView()
            => new RemoveViewSystem(this.Resolve<IObjectManager>(),
                                    this.Resolve<IGameplayViewFactory>(),
                                    this._viewContext);

        public IFollowerViewDetachSystem CreateFollowerViewDetach()
            => new FollowerViewDetachSystem(this.Resolve<IObjectManager>(),
                                            this._viewContext);

        /// <summary>
        /// Returns the view-specific cleanup through the shared IEntityCleanupSystem interface, so
        /// it works only on the view context.
        /// </summary>
        public IEntityCleanupSystem CreateEntityCleanup()
            => new ViewEntityCleanupSystem(this._viewContext);

        public IRequestUpdateGameElementViewStateSystem CreateRequestUpdateGameElementViewState()
            => new RequestUpdateGameElementViewStateSystem(this._gameContext, this._viewContext);

        /// <summary>
        /// Playback errors go to the resolved gameplay error handler, and sounds come from the
        /// resolved sound factory.
        /// </summary>
        public ISoundEffectPlaySystem CreateSoundEffectPlay()
            => new SoundEffectPlaySystem(this.Resolve<IGameplaySoundFactory>(),
                                         this.Resolve<IGameplayErrorHandler>(),
                                         this._viewContext);

        public ISoundEffectPauseSystem CreateSoundEffectPause()
            => new SoundEffectPauseSystem(this._stateContext, this._viewContext);

        public IFieldViewActiveSystem CreateFieldViewActive()
            => new FieldViewActiveSystem(this._viewContext);

        public IComboMatchCollectDeferViewCreationSystem CreateComboMatchCollectDeferViewCreation()
            => new ComboMatchCollectDeferViewCreationSystem(this._gameContext, this._viewContext);

        /// <summary>
        /// The pool from the resolved view factory is set on the system before it is returned, so
        /// callers get a system that is already set up.
        /// </summary>
        public IGameObjectPoolPrepareSystem CreateGameObjectPoolPrepare()
        {
            var sys = new GameObjectPoolPrepareSystem(this._gameContext);

            sys.Setup(this.Resolve<IGameplayViewFactory>().gameObjectPool);

            return sys;
        }

        /// <summary>
        /// Only references are cleared; the contexts and controllers are not disposed here, so
        /// whoever created them still owns them.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._viewContext = null;
            this._animationContext = null;
            this._gameContext = null;
            this._stateContext = null;

            this._gameUIController = null;
            this._animationFactory = null;
        }
    }
}
