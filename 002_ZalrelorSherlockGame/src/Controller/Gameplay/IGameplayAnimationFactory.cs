/*
 * Declares the factory that builds gameplay animations: element falls and swaps, combo and booster
 * effects, bonus flights, collection of goal elements, hints, delays and move-counter updates. It
 * extends IBaseAnimationFactory, and Setup binds it to a field view, a UI animation container and
 * a view random generator. Most methods return an IAnimation marked NotNull. Several also hand
 * back a second animation, or a float, through an out parameter that callers can wait on or use
 * apart from the main result. CreateLoseHealth, CreateCollect and CreateCasketActivate are marked
 * CanBeNull, so callers must check their results.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayAnimationFactory : IBaseAnimationFactory
    {
        /// <summary>
        /// The Position-only creators such as CreateRadialExplosion get no field view of their own,
        /// whereas CreateSwap and CreateSwapHint take an IFieldView argument.
        /// </summary>
        void Setup(
            [NotNull] IFieldView fieldView, 
            [NotNull] IGameObject uiAnimationContainer,
            [NotNull] IRandomGenerator viewRandomGenerator);

        /// <summary>
        /// The path is an array of falling nodes. delaySeconds defaults to 0, so by default the
        /// fall has no added delay.
        /// </summary>
        [NotNull]
        IAnimation CreateElementFall(
            [NotNull] IGameObject elementView,
            [NotNull] FallingPathNode[] path,
            bool isAdded,
            float delaySeconds = 0f);

        /// <summary>
        /// Both element views are required, while either cover view may be null when a cell has no
        /// cover. isYoyo defaults to false.
        /// </summary>
        [NotNull]
        IAnimation CreateSwap(
            [NotNull] IFieldView fieldView,
            [NotNull] IGameObject sourceElement,
            [NotNull] IGameObject targetElement,
            [CanBeNull] IGameObject sourceCoverElement,
            [CanBeNull] IGameObject targetCoverElement,
            Position sourcePosition,
            Position targetPosition,
            bool isYoyo = false);

        /// <summary>
        /// Returns an IGameplayAnimatedViewAnimation rather than a plain IAnimation, with no
        /// nullability mark. The rainbow-plus flag defaults to false.
        /// </summary>
        IGameplayAnimatedViewAnimation CreateSuperComboSwap(
            [NotNull] IGameObject sourceElement,
            [NotNull] IGameObject targetElement,
            Position sourcePosition,
            Position targetPosition,
            bool isSuperComboRainbowPlusSwap = false);

        [NotNull]
        IAnimation CreateDefaultChangePosition(
            [NotNull] IGameObject element,
            Vector3 source,
            Vector3 target);

        /// <summary>
        /// Unlike CreateDefaultChangePosition, this takes an extra fade-out point and fade-in point
        /// besides the source and target.
        /// </summary>
        [NotNull]
        IAnimation CreateDefaultChangePositionByEdge(
            [NotNull] IGameObject element,
            Vector3 source,
            Vector3 target,
            Vector3 fadeOutPosition,
            Vector3 fadeInPosition);

        /// <summary>
        /// delayAnimation may be null. The min and max block positions are nullable, and
        /// readyAnimation is returned separately from the effect. Sorting layer and order default
        /// to null, and the sound defaults to SoundEffect.None.
        /// </summary>
        IAnimation CreateLineComboDestroyEffect(
            [CanBeNull] IAnimation delayAnimation,
            [NotNull] IGameplayAnimatedView animatedView,
            out IAnimation readyAnimation,
            Position position,
            Position? minBlockPosition,
            Position? maxBlockPosition,
            Axis2D effectAxis,
            bool wait4DestroyEvent,
            string sortingLayer = null,
            int? sortingOrder = null,
            SoundEffect soundEffect = SoundEffect.None);

        IAnimation CreateWaitForAnimation(
            [NotNull] IAnimation animation);

        /// <summary>
        /// eventId must be non-empty, and the dispatcher is required. The animation argument
        /// carries no nullability mark.
        /// </summary>
        IAnimation CreateAnimationForEvent(
            [NotNull] IAnimationEventDispatcher eventDispatcher,
            [NotNull, NotEmpty] string eventId, 
            IAnimation animation);

        /// <summary>
        /// Pairs an animation with a waiter animation. Both are required.
        /// </summary>
        IAnimation CreateAnimationWaitForAnimation(
            [NotNull] IAnimation animation,
            [NotNull] IAnimation waiter);

        /// <summary>
        /// None of the arguments or the result carry nullability marks, unlike most creators here.
        /// </summary>
        IAnimation CreateComboDestroy(IGameObject elementView, IGameplayAnimatedView animatedView, ComboType comboType);

        [NotNull]
        IAnimation CreateRadialExplosion(Position position);

        [NotNull]
        IAnimation CreateAppearAnimation(
            [NotNull] IGameObject elementView,
            [NotNull] IGameplayAnimatedView animatedView,
            string animationLayer);

        /// <summary>
        /// Besides the activation itself, this returns waitForReady through an out parameter for
        /// callers to sequence on.
        /// </summary>
        [NotNull]
        IAnimation CreateBoosterMovesActivation(out IAnimation waitForReady);

        /// <summary>
        /// lockingAnimation comes back through an out parameter next to the activation animation.
        /// </summary>
        [NotNull]
        IAnimation CreateAccumulativeBonusMovesActivation(out IAnimation lockingAnimation);

        [NotNull]
        IAnimation CreateAccumulateBonusActivation();

        [NotNull]
        IGameplayAnimatedViewAnimation CreateApplyBoosterHammer(Position position);

        [NotNull]
        IGameplayAnimatedViewAnimation CreateApplyBoosterHammerEffect(Position position);

        [NotNull]
        IGameplayAnimatedViewAnimation CreateApplyBoosterExplosive(Position position);

        /// <summary>
        /// This is the only creator here that takes the GameContext, alongside the target position.
        /// </summary>
        [NotNull]
        IAnimation CreateBoosterExplosive(
            [NotNull] GameContext gameContext,
            Position position);

        /// <summary>
        /// Создаёт анимацию задержки.
        /// </summary>
        /// <param name="durationSeconds">Длительность анимации в секундах.</param>
        /// <param name="onComplete">Действие при завершении анимации.</param>
        /// <returns>Анимация.</returns>
        [NotNull]
        Tween CreateDelay(float durationSeconds, [NotNull] TweenCallback onComplete);

        /// <summary>
        /// Создаёт анимацию задержки.
        /// </summary>
        /// <param name="durationSeconds">Длительность анимации в секундах.</param>
        /// <returns>Анимация.</returns>
        [NotNull]
        IAnimation CreateDelay(float durationSeconds);

        /// <summary>
        /// Создаёт анимацию задержки и анимации.
        /// </summary>
        /// <param name="animation">Анимация.</param>
        /// <param name="durationSeconds">Длительность задержки.</param>
        /// <returns>Анимация.</returns>
        [NotNull]
        IAnimation CreateDelay([CanBeNull] IAnimation animation, float durationSeconds);

        /// <summary>
        /// This overload ties the delay to an animated view and an event id, and eventId must be
        /// non-empty.
        /// </summary>
        [NotNull]
        IAnimation CreateDelay(
            [NotNull] IGameplayAnimatedView animatedView,
            [NotNull, NotEmpty] string eventId,
            float durationSeconds);

        /// <summary>
        /// path and easingCurve are marked NotNull and NotEmpty. container is an untyped object.
        /// The extra delay comes back through deltaDelay beside the animation, so a caller building
        /// several flights has it at hand.
        /// </summary>
        [NotNull]
        IAnimation CreateBonusMoveFly(
            [NotNull, NotEmpty] IBezierCurve path,
            [NotNull, NotEmpty] IEasingComponent easingCurve,
            [NotNull] object container,
            [NotNull] IUIGamePanel gamePanel,
            [NotNull] AnimationContext animationContext,
            float delaySeconds,
            int moveNum,
            out float deltaDelay);

        [NotNull]
        IAnimation CreateBonusMoveAppear(
            [NotNull] IGameObject entityView, 
            [NotNull] GameEntity entity);

        /// <summary>
        /// oldElement is marked NotNull, but newElement has no mark.
        /// </summary>
        [NotNull]
        IAnimation CreateBonusReplaceElement(
            [NotNull] IGameObject oldElement,
            IGameObject newElement);

        /// <summary>
        /// Returns waitForReady through an out parameter. delay has a default, so callers may leave
        /// it out.
        /// </summary>
        [NotNull]
        IAnimation CreateRainbowComboReplaceElement(
            [NotNull] IGameObject oldElement,
            [NotNull] IGameObject newElement,
            Position sourcePos,
            Position targetPos,
            out IAnimation waitForReady,
            float delay = -1f);

        /// <summary>
        /// The ready dispatcher, the curve and the easing component may all be null. index and
        /// total give this element's place among the crystals being replaced.
        /// </summary>
        [NotNull]
        IAnimation CreateCasketCrystalReplaceElement(
            [CanBeNull] IAnimationEventDispatcher readyEventDispatcher,
            [NotNull] IGameObject oldElementView,
            [NotNull] IGameObject newElementView,
            [NotNull] GameEntity newElement,
            [CanBeNull] IBezierCurve curve,
            [CanBeNull] IEasingComponent easingComponent,
            Vector3 fromPosition,
            Vector3 toPosition,
            int index,
            int total);

        /// <summary>
        /// Result may be null, so callers must check before running it.
        /// </summary>
        [CanBeNull]
        IGameplayAnimatedViewAnimation CreateCasketActivate(
            [NotNull] IGameObject casketView);

        [NotNull]
        IAnimation CreateChangeMoveCounter(
            [NotNull] IUIGamePanel gamePanel,
            int movesCount,
            float delaySeconds = 0f);

        /// <summary>
        /// Takes both the starting and the final move counts, unlike CreateChangeMoveCounter, which
        /// takes a single count and an optional delay.
        /// </summary>
        [NotNull]
        IAnimation CreateAddMovesAnimation(
            [NotNull] IUIGamePanel gamePanel,
            int movesFrom,
            int movesTo);

        /// <summary>
        /// Result may be null, depending on the element type and health left, so callers must check
        /// it.
        /// </summary>
        [CanBeNull]
        IAnimation CreateLoseHealth(
            [NotNull] IGameObject view,
            ElementType type,
            int healthLeft);

        /// <summary>
        /// Result may be null, as with CreateLoseHealth.
        /// </summary>
        [CanBeNull]
        IAnimation CreateCollect(
            [NotNull] IGameObject view,
            ElementType type);

        [NotNull]
        IAnimation CreateMatchedCollect([NotNull] IGameObject view);

        /// <summary>
        /// gameElementLock is returned alongside the collect animation, to be waited on separately.
        /// </summary>
        [NotNull]
        IAnimation CreateGoalElementCollect(
            [NotNull] IGameObject view,
            int goalIndex,
            out IAnimation gameElementLock);

        /// <summary>
        /// Like CreateGoalElementCollect, but it also takes a size and a direction, and its
        /// arguments carry no nullability marks.
        /// </summary>
        IAnimation CreateStatuetteElementCollect(IGameObject view, Vector2Int size, Direction2D direction,
            int goalIndex,
            out IAnimation gameElementLock);

        /// <summary>
        /// elementViews must be a non-empty list. ready2AppearAnimation is returned through an out
        /// parameter next to the collect animation.
        /// </summary>
        [NotNull]
        IAnimation CreateComboMatchCollect(
            [NotNull] IGameObject mainElementView,
            [NotNull, NotEmpty] List<IGameObject> elementViews, 
            out IAnimation ready2AppearAnimation);

        [NotNull]
        IAnimation CreateCrystalMatchedEffect([NotNull] IGameObject view);

        [NotNull]
        IAnimation CreateShuffle([NotNull] IGameObject view, Position from, Position to);

        /// <summary>
        /// target and matched may be null. Both positions default to default(Position) when
        /// omitted.
        /// </summary>
        [NotNull]
        IAnimation CreateSwapHint(
            [NotNull] IFieldView fieldView,
            [NotNull] IGameObject source, 
            [CanBeNull] IGameObject target,
            [CanBeNull] IGameObject[] matched,
            ElementType targetElementType,
            Position sourcePosition = default,
            Position targetPosition = default);

        [NotNull]
        IAnimation CreateSuperComboSwapHint(
            IFieldView fieldView,
            IGameObject sourceElement,
            IGameObject targetElement,
            Position sourcePosition,
            Position targetPosition);

        /// <summary>
        /// Returns an IGameplayAnimatedViewAnimation. delay has a default value and may be omitted.
        /// </summary>
        [NotNull]
        IGameplayAnimatedViewAnimation CreateRainbowActivationCharge(
            Position sourcePos,
            Position targetPos,
            float delay = -1f);

        [NotNull]
        IAnimation CreateRainbowSuperComboFlash(
            Position position);

        /// <summary>
        /// Wraps a DOTween Tween into an IAnimation, so tweens can be used wherever this factory's
        /// animations are expected.
        /// </summary>
        [NotNull]
        IAnimation CreateTweenAnimation(
            [NotNull] Tween tween);

        [NotNull]
        IAnimation CreateRadialDetonationEffect(Position position);

        /// <summary>
        /// This overload also takes an existing animation, which must not be null.
        /// </summary>
        [NotNull]
        IAnimation CreateRadialDetonationEffect(
            [NotNull] IAnimation animation,
            Position position);

        /// <summary>
        /// Takes an AnimationId to choose the animation. The sound defaults to SoundEffect.None.
        /// </summary>
        [NotNull]
        IAnimation CreateSuperComboRadialDetonationEffect(
            Position position,
            AnimationId animationId,
            SoundEffect soundEffect = SoundEffect.None);
        
        [NotNull]
        IAnimation CreateRadialSlotEffect(Position position);

        /// <summary>
        /// Unlike the detonation overload, the animation here may be null, and a delay in seconds
        /// is added.
        /// </summary>
        [NotNull]
        IAnimation CreateRadialSlotEffect(
            [CanBeNull] IAnimation animation,
            Position position,
            float delaySeconds);

        [NotNull]
        IAnimation CreateRadialDestroyingElementEffect(Position position);

        /// <summary>
        /// Returns the replacement's duration through replaceDurationSeconds beside the animation.
        /// </summary>
        [NotNull]
        IAnimation CreateAccumulativeBonusReplaceElement(
            [NotNull] IGameObject bonusElementView,
            [NotNull] IGameObject oldElementView,
            out float replaceDurationSeconds);

        /// <summary>
        /// ILightningFadeAnimation is returned here only by CreateLightningFade, so that fade is
        /// created before this fly animation.
        /// </summary>
        [NotNull]
        IAnimation CreateLightningFlyToPanel(
            [NotNull] ILightningFadeAnimation fadeAnimation,
            Position position);

        /// <summary>
        /// Анимация исчезновения молнии.
        /// </summary>
        /// <returns>Анимация.</returns>
        [NotNull]
        ILightningFadeAnimation CreateLightningFade();

        /// <summary>
        /// Создать анимацию накопления бонуса.
        /// </summary>
        /// <param name="flyAnimation">Анимация полёта.</param>
        /// <param name="lightningCount">Количество накопленных единиц.</param>
        /// <returns>Анимация накопления бонуса.</returns>
        [NotNull]
        IAnimation CreateAccumulateBonus(
            [NotNull] IAnimation flyAnimation,
            int lightningCount);

        /// <summary>
        /// oldElementLock is returned separately from the replacement animation.
        /// </summary>
        [NotNull]
        IAnimation CreateBoosterRainbowReplaceElement(
            [NotNull] IGameObject newView,
            [NotNull] IGameObject oldView,
            out IAnimation oldElementLock);

        [NotNull]
        IAnimation CreateBoosterBombsReplaceElement(
            [NotNull] IGameObject newView,
            [NotNull] IGameObject oldView,
            Position position);

        /// <summary>
        /// Показать поле с анимацией.
        /// </summary>
        /// <param name="fieldView">Игровое поле.</param>
        /// <returns>Анимация.</returns>
        [NotNull]
        IAnimation CreateShowField([NotNull] IFieldView fieldView);
    }
}
