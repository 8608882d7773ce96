/*
 * Declares the creators of the animation systems and features that play board effects: appear,
 * collect, lose health, swap, shuffle, hints, conveyor, bonus moves, explosions and field display.
 * Through IDestroyFactory it also supplies the entity cleanup system. Most creators take no
 * arguments; the rest take the field view, the game panel or the template provider that their
 * system needs.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AddMoves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Shuffle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Swap;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Appear;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Field;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IAnimationSystemFactory : IDestroyFactory
    {
        [NotNull]
        IAnimationSystem CreateAnimation();

        /// <summary>
        /// Needs the most dependencies of any creator here: field view, game panel, template
        /// provider and a UI animation container typed only as object.
        /// </summary>
        [NotNull]
        IBonusMovesAnimationSystem CreateBonusMovesAnimation(
            [NotNull] IFieldView fieldView,
            [NotNull] IUIGamePanel gamePanel,
            [NotNull] IGameTemplateProvider templateProvider,
            [NotNull] object uiAnimationContainer);        
        
        [NotNull]
        IApplyBoosterAnimationSystem CreateApplyBoosterAnimation();
        
        /// <summary>
        /// The cover and default lose-health systems are created separately from the lose-health
        /// feature below.
        /// </summary>
        [NotNull]
        ICoverLoseHealthAnimationSystem CreateCoverLoseHealthAnimation();  
        
        [NotNull]
        IDefaultLoseHealthAnimationSystem CreateDefaultLoseHealthAnimation(); 

        [NotNull]
        ILoseHealthAnimationFeature CreateLoseHealthAnimationFeature(); 

        /// <summary>
        /// The collect creators come in the same way: cover, goal element, default goal element,
        /// statuette, combo match, default and match systems, then one collect feature.
        /// </summary>
        [NotNull]
        ICoverCollectAnimationSystem CreateCoverCollectAnimation();

        
        [NotNull]
        IGoalElementCollectAnimationSystem CreateGoalElementCollectAnimation();

        [NotNull]
        IDefaultGoalElementCollectAnimationSystem CreateDefaultGoalElementCollectAnimation();

        /// <summary>
        /// This creator has no NotNull annotation, unlike the others, so callers get no promise of
        /// a non-null result from it.
        /// </summary>
        IStatuetteCollectAnimationSystem CreateStatuetteCollectAnimation();

        [NotNull]
        IComboMatchCollectAnimationSystem CreateComboMatchCollectAnimation();
        
        [NotNull]
        IDefaultCollectAnimationSystem CreateDefaultCollectAnimation();
        
        [NotNull]
        IMatchCollectAnimationSystem CreateMatchCollectAnimation();
        
        [NotNull]
        ICollectAnimationFeature CreateCollectAnimationFeature();
        
        [NotNull]
        IBonusMovesAppearAnimationSystem CreateBonusMovesAppearAnimationSystem();
        
        /// <summary>
        /// Adding moves needs only the game panel, not the field view.
        /// </summary>
        [NotNull]
        IAddMovesAnimationSystem CreateAddMovesAnimation([NotNull] IUIGamePanel gamePanel);
        
        /// <summary>
        /// Replacing elements needs the field view and the template provider.
        /// </summary>
        [NotNull]
        IReplaceElementAnimationSystem CreateReplaceElementAnimation(
            [NotNull] IFieldView fieldView,
            [NotNull] IGameTemplateProvider templateProvider);
        
        [NotNull]
        IConveyorAnimationSystem CreateConveyorAnimation();

        [NotNull]
        IAccumulativeBonusAccumulateAnimationSystem CreateAccumulativeBonusAccumulateAnimation();
        
        [NotNull]
        ISwapAnimationSystem CreateSwapAnimation([NotNull] IFieldView fieldView);
        
        [NotNull]
        IShuffleAnimationSystem CreateShuffleAnimation();

        /// <summary>
        /// The hint creators cover intent, delay, display and hide systems, plus one hint feature.
        /// </summary>
        [NotNull]
        IHintAnimationIntentSystem CreateHintAnimationIntent();
        
        [NotNull]
        IHintDelaySystem CreateHintDelay();
        
        /// <summary>
        /// Of the hint creators, only the display system and the hint feature below take the field
        /// view.
        /// </summary>
        [NotNull]
        IHintDisplaySystem CreateHintDisplay([NotNull] IFieldView fieldView);
        
        [NotNull]
        IHintHideSystem CreateHintHide();

        [NotNull]
        IHintFeature CreateHintFeature([NotNull] IFieldView fieldView);

        [NotNull]
        IExplosionWaveDamageEffectSystem CreateExplosionWaveDamageEffect();
        
        [NotNull]
        IRadialExplosionAnimationSystem CreateRadialExplosionAnimation();

        [NotNull]
        IDefaultAnimationAppearSystem CreateDefaultAnimationAppear();
        
        [NotNull]
        IMatchCollectedEffectSystem CreateMatchCollectedEffect();

        [NotNull]
        ISuperComboDestroyAnimationSystem CreateSuperComboDestroyAnimation();

        /// <summary>
        /// Swap, replace, hint display, hint feature and field showing all take the field view as a
        /// parameter.
        /// </summary>
        [NotNull]
        IShowFieldAnimationSystem CreateShowFieldAnimation([NotNull] IFieldView fieldView);
    }
}
