/*
 * Builds the animation, effect and hint systems of gameplay, each as a new object on every call,
 * from one set of dependencies that the constructor checks and stores. The animation, game, state
 * and view contexts are handed by reference to the systems, so all systems made by one factory
 * share the same contexts. Most systems also get the stored animation factory. A few instead take
 * an object manager, a UI controller or an animation factory resolved from the container at call
 * time. The three feature creators receive the factory itself rather than finished systems. After
 * disposal the stored references are null, so creation calls belong before it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AddMoves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Shuffle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Appear;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Field;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class AnimationSystemFactory : FactoryByDependencyInjection, IAnimationSystemFactory, IDestroyFactory
    {
        /// <summary>
        /// These contexts are handed unchanged to each system that needs them. They are set only in
        /// the constructor and reset to null only on disposal.
        /// </summary>
        private AnimationContext _animationContext;
        private GameContext _gameContext;
        private StateContext _stateContext;
        private ViewContext _viewContext;
        /// <summary>
        /// Used by most creators. The explosion wave, radial explosion and match collected effect
        /// creators resolve an IGameplayAnimationFactory from the container instead.
        /// </summary>
        private IGameplayAnimationFactory _animationFactory;
        /// <summary>
        /// Read only when the hint delay system is built.
        /// </summary>
        private IGameplayOptions _options;
        private IGameplayErrorHandler _gameplayErrorHandler;
        /// <summary>
        /// Passed only to the bonus moves animation system.
        /// </summary>
        private IRandomGenerator _viewRandomGenerator;

        /// <summary>
        /// dependencyInjection goes straight to the base constructor and is not checked here. The
        /// other eight arguments are all checked before any field is assigned.
        /// </summary>
        public AnimationSystemFactory([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplayOptions options, [NotNull] IRandomGenerator viewRandomGenerator,
            [NotNull] IGameplayErrorHandler gameplayErrorHandler, [NotNull] IDependencyInjection dependencyInjection, [NotNull] AnimationContext animationContext, [NotNull] GameContext gameContext, [NotNull] StateContext stateContext, [NotNull] ViewContext viewContext) : base(dependencyInjection)
        {
            // The checks run in a fixed order, so when several arguments are null the exception
            // names the first in this order; for example, animationFactory is reported before
            // options.
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (gameplayErrorHandler == null)
            {
                throw new ArgumentNullException(nameof(gameplayErrorHandler));
            }

            if (viewRandomGenerator == null)
            {
                throw new ArgumentNullException(nameof(viewRandomGenerator));
            }

            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }

            _animationContext = animationContext;
            _gameContext = gameContext;
            _stateContext = stateContext;
            _viewContext = viewContext;
            _animationFactory = animationFactory;
            _options = options;
            _gameplayErrorHandler = gameplayErrorHandler;
            _viewRandomGenerator = viewRandomGenerator;
        }

        /// <summary>
        /// The object manager is looked up through Resolve on each call rather than kept in a
        /// field.
        /// </summary>
        public IAnimationSystem CreateAnimation()
        {
            return new AnimationSystem(Resolve<Game.Component.Manager.IObjectManager>(), _animationContext, _viewContext,
                _gameplayErrorHandler);
        }

        /// <summary>
        /// The cleanup system is given the animation context alone.
        /// </summary>
        public IEntityCleanupSystem CreateEntityCleanup()
        {
            return new AnimationEntityCleanupSystem(_animationContext);
        }

        /// <summary>
        /// fieldView, gamePanel and uiAnimationContainer are rejected when null, while
        /// templateProvider is passed on unchecked. This is the only creator that receives the view
        /// random generator.
        /// </summary>
        public IBonusMovesAnimationSystem CreateBonusMovesAnimation(
            IFieldView fieldView, IUIGamePanel gamePanel, IGameTemplateProvider templateProvider,
            object uiAnimationContainer)
        {
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }
            if (gamePanel == null)
            {
                throw new ArgumentNullException(nameof(gamePanel));
            }
            if (uiAnimationContainer == null)
            {
                throw new ArgumentNullException(nameof(uiAnimationContainer));
            }

            return new BonusMovesAnimationSystem(_animationFactory, fieldView, gamePanel, _gameContext, _stateContext,
                _animationContext, templateProvider, uiAnimationContainer, _viewRandomGenerator);
        }

        public IApplyBoosterAnimationSystem CreateApplyBoosterAnimation()
        {
            return new ApplyBoosterAnimationSystem(_animationFactory, _gameContext, _animationContext);
        }

        public ICoverLoseHealthAnimationSystem CreateCoverLoseHealthAnimation()
        {
            return new CoverLoseHealthAnimationSystem(_animationFactory, _gameContext, _animationContext, _viewContext);
        }

        public IDefaultLoseHealthAnimationSystem CreateDefaultLoseHealthAnimation()
        {
            return new DefaultLoseHealthAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        /// <summary>
        /// Hands this factory to the feature instead of prebuilt systems. The collect and hint
        /// feature creators below do the same.
        /// </summary>
        public ILoseHealthAnimationFeature CreateLoseHealthAnimationFeature()
        {
            return new LoseHealthAnimationFeature(this);
        }

        public ICoverCollectAnimationSystem CreateCoverCollectAnimation()
        {
            return new CoverCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        public IGoalElementCollectAnimationSystem CreateGoalElementCollectAnimation()
        {
            return new GoalElementCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        public IStatuetteCollectAnimationSystem CreateStatuetteCollectAnimation()
        {
            return new GoalStatuetteCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        /// <summary>
        /// Unlike its sibling collect systems, this one also takes an IUIController, which is
        /// resolved from the container at call time.
        /// </summary>
        public IDefaultGoalElementCollectAnimationSystem CreateDefaultGoalElementCollectAnimation()
        {
            return new DefaultGoalElementCollectAnimationSystem(Resolve<IUIController>(),
                _animationFactory, _gameContext, _animationContext, _viewContext);
        }

        public IComboMatchCollectAnimationSystem CreateComboMatchCollectAnimation()
        {
            return new ComboMatchCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        public IDefaultCollectAnimationSystem CreateDefaultCollectAnimation()
        {
            return new DefaultCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        public IMatchCollectAnimationSystem CreateMatchCollectAnimation()
        {
            return new MatchCollectAnimationSystem(_animationFactory, _gameContext, _animationContext,
                _viewContext);
        }

        public ICollectAnimationFeature CreateCollectAnimationFeature()
        {
            return new CollectAnimationFeature(this);
        }

        public IBonusMovesAppearAnimationSystem CreateBonusMovesAppearAnimationSystem()
        {
            return new BonusMovesAppearAnimationSystem(_gameContext, _animationContext, _viewContext,
                _animationFactory);
        }

        /// <summary>
        /// gamePanel is passed on as given, with no null check here.
        /// </summary>
        public IAddMovesAnimationSystem CreateAddMovesAnimation(IUIGamePanel gamePanel)
        {
            return new AddMovesAnimationSystem(_animationFactory, gamePanel, _gameContext, _stateContext,
                _animationContext);
        }

        /// <summary>
        /// Both view arguments are required, and a null fieldView or templateProvider throws before
        /// any system is built.
        /// </summary>
        public IReplaceElementAnimationSystem CreateReplaceElementAnimation(IFieldView fieldView,
            IGameTemplateProvider templateProvider)
        {
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }
            if (templateProvider == null)
            {
                throw new ArgumentNullException(nameof(templateProvider));
            }

            return new ReplaceElementAnimationSystem(_animationFactory, fieldView, templateProvider, _animationContext,
                _gameContext, _stateContext, _viewContext);
        }

        /// <summary>
        /// The conveyor system gets no animation factory, only the state, game and view contexts.
        /// </summary>
        public IConveyorAnimationSystem CreateConveyorAnimation()
        {
            return new ConveyorAnimationSystem(_stateContext, _gameContext, _viewContext);
        }

        public IAccumulativeBonusAccumulateAnimationSystem CreateAccumulativeBonusAccumulateAnimation()
        {
            return new AccumulativeBonusAccumulateAnimationSystem(_animationFactory, _gameContext, _stateContext,
                _animationContext);
        }

        public ISwapAnimationSystem CreateSwapAnimation(IFieldView fieldView)
        {
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }

            return new SwapAnimationSystem(_animationFactory, fieldView, _gameContext, _animationContext,
                _viewContext);
        }

        public IShuffleAnimationSystem CreateShuffleAnimation()
        {
            return new ShuffleAnimationSystem(_animationFactory, _gameContext, _animationContext, _viewContext);
        }

        /// <summary>
        /// The intent system needs only the state context, and the hide system needs no animation
        /// factory.
        /// </summary>
        public IHintAnimationIntentSystem CreateHintAnimationIntent()
        {
            return new HintAnimationIntentSystem(_stateContext);
        }

        /// <summary>
        /// This is the one place where the gameplay options are handed to a system.
        /// </summary>
        public IHintDelaySystem CreateHintDelay()
        {
            return new HintDelaySystem(_animationFactory, _options, _stateContext, _gameContext,
                _animationContext);
        }

        public IHintDisplaySystem CreateHintDisplay(IFieldView fieldView)
        {
            return new HintDisplaySystem(_animationFactory, fieldView, _stateContext, _gameContext,
                _animationContext, _viewContext);
        }

        public IHintHideSystem CreateHintHide()
        {
            return new HintHideSystem(_stateContext, _gameContext, _animationContext);
        }

        /// <summary>
        /// The feature receives this factory together with a field view, the same kind of argument
        /// CreateHintDisplay requires.
        /// </summary>
        public IHintFeature CreateHintFeature(IFieldView fieldView)
        {
            return new HintFeature(this, fieldView);
        }

        /// <summary>
        /// Resolves the animation factory from the container on each call rather than using
        /// _animationFactory.
        /// </summary>
        public IExplosionWaveDamageEffectSystem CreateExplosionWaveDamageEffect()
        {
            return new ExplosionWaveDamageEffectSystem(Resolve<IGameplayAnimationFactory>(), _stateContext,
                _animationContext);
        }

        public IRadialExplosionAnimationSystem CreateRadialExplosionAnimation()
        {
            return new RadialExplosionAnimationSystem(Resolve<IGameplayAnimationFactory>(), _stateContext, _gameContext, _animationContext);
        }

        public IDefaultAnimationAppearSystem CreateDefaultAnimationAppear()
        {
            return new DefaultAnimationAppearSystem(_animationFactory, _animationContext, _viewContext, _gameContext);
        }

        public IMatchCollectedEffectSystem CreateMatchCollectedEffect()
        {
            return new MatchCollectedEffectSystem(Resolve<IGameplayAnimationFactory>(), _gameContext, _viewContext, _animationContext);
        }

        public ISuperComboDestroyAnimationSystem CreateSuperComboDestroyAnimation()
        {
            return new SuperComboDestroyAnimationSystem(_animationFactory, _gameContext, _stateContext, _animationContext, _viewContext);
        }

        /// <summary>
        /// The field show animation uses the animation and state contexts, but not the game or view
        /// context.
        /// </summary>
        public IShowFieldAnimationSystem CreateShowFieldAnimation(IFieldView fieldView)
        {
            return new ShowFieldAnimationSystem(_animationFactory, fieldView, _animationContext, _stateContext);
        }

        /// <summary>
        /// Drops all eight stored references, so a Create call made after this would pass nulls to
        /// the new system's constructor.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _animationContext = null;
            _gameContext = null;
            _stateContext = null;
            _viewContext = null;
            _animationFactory = null;
            _gameplayErrorHandler = null;
            _viewRandomGenerator = null;
            _options = null;
        }
    }
}
