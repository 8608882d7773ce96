/*
 * Builds the view-side animations for the match-three gameplay: element falls, swaps, hints,
 * combo, booster and bonus effects, goal flights and move-counter changes. Each one is returned as
 * an IAnimation for callers to compose and run. The constructor stores the prefab controller and
 * object manager. Setup must then supply the field view, the UI animation container and the view
 * random generator, because most Create methods call CheckIsSetupCompleted before building
 * anything. Animations come from one of three sources: DOTween sequences wrapped by
 * CreateTweenAnimation with manual updating, animation classes resolved through dependency
 * injection and configured with their Setup, or GameplayEffectAnimation instances made by the
 * private CreateGameplayEffect and CreateEffect overloads, which turn field Positions into view
 * coordinates. Several methods also return a second, wait-for-"Ready" animation through an out
 * parameter so that dependent work can start before the main effect ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Line;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Rainbow;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Destroy;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Field;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Goal;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Hint;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Move;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Swap;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Enum;
using SortingLayer = Zalrelor.Sherlock.Game.Component.Manager.SortingLayer;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
  /// <summary>
  /// Фабрика анимаций для развивающей механики.
  /// 
  /// ATTENTION:
  /// Для анимаций с асинхронными эффектами (через ITask (например, вызывается метод objectManager.CreateObject))
  /// и для которых необходимо, чтобы эффект выполнялся последовательно на экране, а не одновременно 
  /// необходимо передавать (одну из) нижестоящую анимаций в параметр animation и не добавлять напрямую к другим анимациям. 
  /// В ином случае эффекты будут проигрываться одновременно.
  /// </summary>
  public class GameplayAnimationFactory :
    BaseAnimationFactory,
    IGameplayAnimationFactory
  {
    /// <summary>
    /// Seconds per field cell of falling. It sets both the duration of each path tween (one unit
    /// per segment) and the length of pauses at delayed nodes (node delay times this value), so
    /// falls and waits share one time scale.
    /// </summary>
    private const float FALL_TIME_PER_CELL = 0.112f;

    /// <summary>
    /// Seconds for the single straight move that CreateShuffle builds from the old cell to the new
    /// one.
    /// </summary>
    private const float SHUFFLE_DURATION = 0.5f;

    /// <summary>
    /// Path length in world units below which the comet trail time in CreateBonusMoveFly is cut in
    /// proportion. For example, a path of length 5 halves the trail time, which is then clamped to
    /// at least 1.
    /// </summary>
    private const float STANDARD_LENGTH_COMET_TAIL = 10;

    /// <summary>
    /// Scale peak for the element moving to the source cell in a plain swap. On the return leg of a
    /// yoyo swap it is handed to the other element.
    /// </summary>
    private const float SWAP_ANIMATION_SCALE_UP = 1.2f;

    /// <summary>
    /// Scale dip for the element moving to the target cell in a plain swap. Together with the 1.2
    /// peak it makes one element appear to pass over the other.
    /// </summary>
    private const float SWAP_ANIMATION_SCALE_DOWN = 0.8f;

    /// <summary>
    /// Время ожидания перед возвращением слоя сортировки в исходное состояние после свапа.
    /// </summary>
    private const float COMPLETE_DELAY = 0.1f;

    /// <summary>
    /// Move duration of each swap leg. It matches the 0.15 s up plus 0.15 s back of
    /// CreateSwapScaleAnimation, so scale and position finish together.
    /// </summary>
    private const float SWAP_ANIMATION_DURATION = 0.3f;

    /// <summary>
    /// Длительность анимации изменения позиции.
    /// </summary>
    private const float CHANGE_POSITION_DURATION = 0.3f;

    /// <summary>
    /// Duration of the scale and fade steps in appear and replace animations.
    /// </summary>
    private const float APPEAR_ANIMATION_DURATION = 0.2F;

    /// <summary>
    /// Flight time given to AddMovesAnimation when the extra-moves booster is applied.
    /// </summary>
    private const float BOOSTER_MOVES_FLY_TIME = 0.33f;

    /// <summary>
    /// Flight time given to AddMovesAnimation for accumulative-bonus moves. It flies from the bonus
    /// panel charge point, which takes longer than the booster flight.
    /// </summary>
    private const float ACCUMULATIVE_BONUS_MOVES_FLY_TIME = 0.93f;

    /// <summary>
    /// Casket crystal flight speed. Duration is the path or straight-line length divided by this,
    /// so 10 units take 0.4 s.
    /// </summary>
    private const float CASKET_FLY_SPEED_UNITS_PER_SECOND = 25f;
    /// <summary>
    /// Total stagger spread across all casket crystals. Each one starts at index * (0.25 / total),
    /// so with total 4 the crystal with index 2 starts at 0.125 s.
    /// </summary>
    private const float CASKET_REPLACE_DELAY_SECONDS = 0.25f;
    /// <summary>
    /// Scale that a casket crystal snaps to when its flight starts, before it grows to
    /// CASKET_SCALE_TO over the flight.
    /// </summary>
    private const float CASKET_SCALE_FROM = 0.35f;
    private const float CASKET_SCALE_TO = 1.0f;
    /// <summary>
    /// Starting tilt of a casket crystal. Its sign is chosen from the flight angle, and the tilt is
    /// rotated back to CASKET_ROTATE_TO_DEGREES only when a curve is used.
    /// </summary>
    private const float CASKET_ROTATE_FROM_DEGREES = 30f;
    private const float CASKET_ROTATE_TO_DEGREES = 0.0f;

    /// <summary>
    /// Random source for view-only choices. It picks the element fall sound and is handed to the
    /// rocket and rainbow charge animations. Set in Setup.
    /// </summary>
    private IRandomGenerator _viewRandomGenerator;

    /// <summary>
    /// Creates the bonus move comet prefab in CreateBonusMoveFly.
    /// </summary>
    private IPrefabController _prefabController;

    /// <summary>
    /// Shared by created animations to change sorting groups and spawn views. Cleared on dispose.
    /// </summary>
    private IObjectManager _objectManager;

    /// <summary>
    /// Field view whose FieldPointToView converts cell Positions to world points, and whose
    /// animationContainer parents most spawned effects. Set in Setup.
    /// </summary>
    private IFieldView _fieldView;

    /// <summary>
    /// Контейнер для анимаций UI.
    /// </summary>
    private IGameObject _uiAnimationContainer;

    /// <summary>
    /// Pool that CreateElementFall picks one entry from at random, so repeated falls do not all
    /// sound the same.
    /// </summary>
    private static readonly SoundEffect[] _elementFallSoundEffects = new[]
    {
        SoundEffect.ElementFall1,
        SoundEffect.ElementFall2,
        SoundEffect.ElementFall3
    };

    /// <summary>
    /// Only prefabController and objectManager are null-checked here. The tween manager and
    /// dependency injection go to the base class unchecked at this level.
    /// </summary>
    public GameplayAnimationFactory(
      [NotNull] IPrefabController prefabController,
      [NotNull] IObjectManager objectManager,
      [NotNull] ITweenManager tweenManager,
      [NotNull] IDependencyInjection dependencyInjection)
      : base(tweenManager, dependencyInjection)
    {
      // Fails fast so that a missing dependency surfaces at construction, not later inside a tween
      // callback.
      if (prefabController == null)
        throw new ArgumentNullException(nameof(prefabController));

      if (objectManager == null)
        throw new ArgumentNullException(nameof(objectManager));

      _prefabController = prefabController;
      _objectManager = objectManager;
    }

    /// <summary>
    /// Must run before any method that calls CheckIsSetupCompleted. All three arguments are
    /// required, and the base class is told setup is done only after every field has been assigned.
    /// </summary>
    public void Setup(
      [NotNull] IFieldView fieldView,
      [NotNull] IGameObject uiAnimationContainer,
      [NotNull] IRandomGenerator viewRandomGenerator)
    {
      _fieldView = fieldView ?? throw new ArgumentNullException(nameof(fieldView));
      _uiAnimationContainer = uiAnimationContainer ?? throw new ArgumentNullException(nameof(uiAnimationContainer));
      _viewRandomGenerator = viewRandomGenerator ?? throw new ArgumentNullException(nameof(viewRandomGenerator));

      SetupComplete(false);
    }

    #region Animations

    /// <summary>
    /// Builds a fall along field nodes. Consecutive nodes are merged into one linear path tween,
    /// and any node with a positive delay first flushes the points gathered so far, then inserts a
    /// pause. Trace for a path A, B(delay 1), C: when B is reached only A is gathered, so nothing
    /// is flushed. A 0.112 s pause is added, then the tween A→B→C runs over 2 × 0.112 s.
    /// </summary>
    public IAnimation CreateElementFall(
      [NotNull] IGameObject elementView,
      [NotNull] FallingPathNode[] path,
      bool isAdded,
      float delaySeconds = 0.0f)
    {
      if (elementView == null)
        throw new ArgumentNullException(nameof(elementView));

      if (path == null)
        throw new ArgumentNullException(nameof(path));

      // A field element needs at least a start and an end node. An added element can use a single
      // node, because a spawn point above it is inserted as the first path point.
      var nodeCount = path.Length;
      if ((!isAdded && nodeCount < 2) ||
          (isAdded && nodeCount < 1))
        throw new ArgumentOutOfRangeException(nameof(path));

      CheckIsSetupCompleted();

      var transform = elementView.GetGameObject().transform;

      var viewPath = new List<Vector3>();

      var addedViewPathLength = 0f;
      Vector3? elementStartPosition = null;
      if (isAdded)
      {
        // For an element entering the field, the first view point is moved up or down to the
        // field's fall offset height. The vertical distance between the node's real view position
        // and that offset is kept so CreatePathTween can lengthen the first segment's time; it is
        // only used when positive.
        var position = path[0].pos;
        var firstPoint = _fieldView.FieldPointToView(position);
        var offset = _fieldView.elementFallVerticalOffset;
        addedViewPathLength = firstPoint.y - offset;
        firstPoint.y = offset;
        // path[0] is added again in the loop below, so the entering path runs from the offset
        // point down to the first node's real position.
        viewPath.Add(firstPoint);
        elementStartPosition = firstPoint;
      }

      var fallAnimation = CreateSequence();
      // Holds the last point added, so a path restarted after a pause begins exactly where the
      // previous tween ended.
      var nextPoint = Vector3.zero;
      for (var i = 0; i < nodeCount; i++)
      {
        var delay = path[i].delay;
        if (delay > 0)
        {
          // A tween needs two or more points. If only the restart point is pending, just the pause
          // is appended.
          if (viewPath.Count > 1)
          {
            fallAnimation.Append(
              CreatePathTween(transform, viewPath, addedViewPathLength));

            viewPath.Clear();
            // The extra spawn length applies only to the first tween, so it is reset once that
            // tween has been flushed.
            addedViewPathLength = 0;
            viewPath.Add(nextPoint);
          }

          // The pause scales with the node delay in cells. For example, delay 2 gives 0.224 s.
          fallAnimation.AppendInterval(delay * FALL_TIME_PER_CELL);
        }

        nextPoint = _fieldView.FieldPointToView(path[i].pos);
        viewPath.Add(nextPoint);

        if (elementStartPosition == null)
          elementStartPosition = nextPoint;
      }

      // Flushes the remaining points. If only one point is left here, CreatePathTween logs an
      // error but still builds a tween.
      fallAnimation.Append(
        CreatePathTween(transform, viewPath, addedViewPathLength));

      // The element is placed at its start position right away, at build time and not at play
      // time, so it does not show at a stale cell before the fall begins.
      if (elementStartPosition != null)
        transform.position = elementStartPosition.Value;
      else
        ULog.Error(
          $"Unable to determine start position for element fall path");

      // The sound is chosen when the animation is built. In the sequence composite it is queued
      // after the fall tween.
      var soundEffectTask = Resolve<GameplayPlaySoundEffect>();
      soundEffectTask.Setup(_viewRandomGenerator.GetRandom(_elementFallSoundEffects));

      var compositeTask = CreateSequenceAnimation();
      // SetDelay postpones the start of the whole fall sequence by delaySeconds.
      compositeTask.Add(CreateTweenAnimation(fallAnimation.SetDelay(delaySeconds)));
      compositeTask.Add(soundEffectTask);

      return compositeTask;
    }

    /// <summary>
    /// Moves the two elements and their optional covers to the swap cells with scale pulses and
    /// temporary sorting changes, and starts a sweep effect at the midpoint shortly after. With
    /// isYoyo the elements cross over and return, which is used with the SwapBack sound.
    /// </summary>
    public IAnimation CreateSwap(
      [NotNull] IFieldView fieldView,
      [NotNull] IGameObject sourceElement,
      [NotNull] IGameObject targetElement,
      [NotNull] IGameObject sourceCoverElement,
      [NotNull] IGameObject targetCoverElement,
      Position sourcePosition,
      Position targetPosition,
      bool isYoyo = false)
    {
      if (fieldView == null)
        throw new ArgumentNullException(nameof(fieldView));

      if (sourceElement == null)
        throw new ArgumentNullException(nameof(sourceElement));

      if (targetElement == null)
        throw new ArgumentNullException(nameof(targetElement));

      CheckIsSetupCompleted();

      var sourcePositionInView = fieldView.FieldPointToView(sourcePosition);
      var targetPositionInView = fieldView.FieldPointToView(targetPosition);

      var animation = CreateSequence();
      AddSwapAnimation(
        animation,
        sourcePositionInView, targetPositionInView, targetElement, sourceElement, targetCoverElement, sourceCoverElement, isYoyo);

      // The sweep effect is placed halfway between the two cells. For example, cells at x 0 and 2
      // on one row give x 1.
      var swapAnimPosition = new Vector3(
        (sourcePositionInView.x + targetPositionInView.x) * 0.5f,
        (sourcePositionInView.y + targetPositionInView.y) * 0.5f);

      // Any difference in x counts as horizontal. Otherwise the effect is turned 90 degrees to lie
      // along the vertical swap.
      var isHorizontal = Math.Abs(sourcePosition.x - targetPosition.x) != 0;

      // Эффект свайпа нельзя проигрывать параллельно с анимацией перемещения 
      // с помощью tween (DOTween), т. к. из-за этого эффекты начинают мигать 
      animation.InsertCallback(
        .05f, () =>
        {
          // Built inside the callback, so the effect prefab is only created when the sequence
          // reaches 0.05 s. Failures are logged and do not stop the swap.
          var animationView = new GameplayEffectAnimation(
            _objectManager, Resolve<IGameplayViewFactory>(), Resolve<IGameplaySoundFactory>(),
            fieldView.animationContainer,
            Asset.GameplayAnimation(AnimationId.Swap),
            AnimationId.Swap,
            swapAnimPosition,
            layer: "Gameplay - Animations");
          animationView.SetRotation(isHorizontal ? Vector3.zero : new Vector3(0, 0, 90));
          animationView.SetSound(isYoyo ? SoundEffect.SwapBack : SoundEffect.Swap);

          animationView.Execute((result) =>
          {
            if (result.error != null)
              ULog.Error("Play swap animation error: " + result.error);
          });
        });

      return CreateTweenAnimation(animation);
    }

    /// <summary>
    /// Only resolves and configures the dedicated super combo swap animation with the stored field
    /// view. Nothing is played here.
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateSuperComboSwap(
      [NotNull] IGameObject sourceElement,
      [NotNull] IGameObject targetElement,
      Position sourcePosition,
      Position targetPosition,
      bool isSuperComboRainbowPlusSwap = false)
    {
      if (sourceElement == null)
        throw new ArgumentNullException(nameof(sourceElement));

      if (targetElement == null)
        throw new ArgumentNullException(nameof(targetElement));

      CheckIsSetupCompleted();

      var animation = Resolve<SuperComboSwapAnimation>();
      animation.Setup(_fieldView, sourceElement, targetElement, sourcePosition, targetPosition, isSuperComboRainbowPlusSwap);

      return animation;
    }

    /// <summary>
    /// Создать анимацию смены позиции.
    /// </summary>
    public IAnimation CreateDefaultChangePosition(IGameObject element, Vector3 source, Vector3 target)
    {
      if (element == null)
        throw new ArgumentNullException(nameof(element));

      CheckIsSetupCompleted();

      var transformElement = element.GetGameObject().transform;

      var sequence = DOTween.Sequence();
      sequence.Append(transformElement.DOMove(source, 0));
      sequence.Append(transformElement.DOMove(target, CHANGE_POSITION_DURATION));
      return CreateTweenAnimation(sequence);
    }

    /// <summary>
    /// Создать анимацию смены позиции.
    /// Элемент исчезает и появляется в другом месте.
    /// </summary>
    public IAnimation CreateDefaultChangePositionByEdge(IGameObject element, Vector3 source, Vector3 target, Vector3 fadeOutPosition, Vector3 fadeInPosition)
    {
      if (element == null)
        throw new ArgumentNullException(nameof(element));

      CheckIsSetupCompleted();

      const float duration = 0.15f;
      var transformElement = element.GetGameObject().transform;

      // Исчезновение
      var sequenceDisappear = DOTween.Sequence();
      sequenceDisappear.Append(transformElement.DOMove(source, 0));
      sequenceDisappear.Append(transformElement.DOMove((source + fadeOutPosition) / 2, duration));
      sequenceDisappear.Join(CreateFade(element, 0, duration));

      // Появление
      var sequenceAppear = DOTween.Sequence();
      sequenceAppear.Append(transformElement.DOMove((fadeInPosition + target) / 2, 0));
      sequenceAppear.Append(transformElement.DOMove(target, duration));
      sequenceAppear.Join(CreateFade(element, 1, duration));

      var animation = DOTween.Sequence();
      animation.Append(sequenceDisappear);
      animation.Append(sequenceAppear);

      return CreateTweenAnimation(animation);
    }

    /// <summary>
    /// Создать анимацию ожидания выполнения анимации.
    /// </summary>
    public IAnimation CreateWaitForAnimation(IAnimation animation)
    {
      if (animation == null)
        throw new ArgumentNullException(nameof(animation));

      CheckIsSetupCompleted();

      return new GameplayWaitForCompleteAnimation(animation);
    }

    /// <summary>
    /// Создать анимацию, которая выполняет анимацию после события.
    /// </summary>
    public IAnimation CreateAnimationForEvent(IAnimationEventDispatcher eventDispatcher, string eventId, IAnimation animation)
    {
      var waitAnimation = CreateWaitForEvent(eventDispatcher, eventId);

      var compositeTask = CreateSequenceAnimation();
      compositeTask.Add(waitAnimation);
      compositeTask.Add(animation);

      return compositeTask;
    }

    /// <summary>
    /// Создать анимацию, которая выполняет анимацию после выполнения другой анимации.
    /// </summary>
    public IAnimation CreateAnimationWaitForAnimation(IAnimation animation, IAnimation waiter)
    {
      if (animation == null)
        throw new ArgumentNullException(nameof(animation));

      if (waiter == null)
        throw new ArgumentNullException(nameof(waiter));

      var waitAnimation = CreateWaitForAnimation(animation);

      var compositeTask = CreateSequenceAnimation();
      compositeTask.Add(waitAnimation);
      compositeTask.Add(waiter);

      return compositeTask;
    }

    /// <summary>
    /// Создать анимацию применения комбо линейки.
    /// </summary>
    public IAnimation CreateLineComboDestroyEffect(
      [CanBeNull] IAnimation delayAnimation,
      [NotNull] IGameplayAnimatedView animatedView,
      out IAnimation readyAnimation,
      Position position,
      Position? minBlockPosition,
      Position? maxBlockPosition,
      Axis2D effectAxis,
      bool wait4DestroyEvent,
      [CanBeNull] string sortingLayer = null,
      int? sortingOrder = null,
      SoundEffect soundEffect = SoundEffect.None)
    {
      if (animatedView == null)
        throw new ArgumentNullException(nameof(animatedView));

      CheckIsSetupCompleted();

      Direction2D firstDirection, secondDirection;
      if (effectAxis == Axis2D.Horizontal)
      {
        firstDirection = Direction2D.Left;
        secondDirection = Direction2D.Right;
      }
      else
      {
        firstDirection = Direction2D.Top;
        secondDirection = Direction2D.Bottom;
      }

      var firstRocketAnimation = CreateLineComboRocketFlyAnimation(position, firstDirection, minBlockPosition, sortingLayer, sortingOrder);
      var secondRocketAnimation = CreateLineComboRocketFlyAnimation(position, secondDirection, maxBlockPosition, sortingLayer, sortingOrder);

      ICompositeAnimation compositeAnimation = CreateSequenceAnimation();

      if (delayAnimation != null)
        compositeAnimation.Add(CreateWaitForAnimation(delayAnimation));

      if (wait4DestroyEvent)
      {
        compositeAnimation.Add(CreateWaitForEvent(animatedView, "Destroyed"));
      }

      var applyRocketComboLineAnimation = CreateParallelAnimation(firstRocketAnimation, secondRocketAnimation);

      // The shard destroy effect plays together with the rockets only when the element's own
      // "Destroyed" event is not awaited.
      if (!wait4DestroyEvent)
      {
        // Null keeps the prefab's own orientation, which is used for horizontal lines.
        var rotation = new Vector3?();

        // Для вертикального эффекта, осколки нужно развернуть в вертикальное положение
        if (effectAxis == Axis2D.Vertical)
          rotation = new Vector3(0, 0, 90);

        var destroyEffect = CreateGameplayEffect(
          GameplayPrefabId.LineComboAnimation, AnimationId.DestroyEffect, AnimationId.DestroyEffect.ToString(),
          position,
          layer: "Gameplay - MainLayer - Effect",
          rotation: rotation,
          soundEffect: soundEffect);

        applyRocketComboLineAnimation.Add(destroyEffect);
      }

      compositeAnimation.Add(applyRocketComboLineAnimation);

      // Built separately from the returned animation, so it only completes if the caller runs it
      // alongside the rockets.
      readyAnimation = CreateParallelAnimation(
        CreateWaitForEvent(firstRocketAnimation, "Ready"),
        CreateWaitForEvent(secondRocketAnimation, "Ready")
      );

      return compositeAnimation;
    }

    /// <summary>
    /// Создать анимацию уничтожения в комбо.
    /// </summary>
    public IAnimation CreateComboDestroy(IGameObject elementView, IGameplayAnimatedView animatedView, ComboType comboType)
    {
      if (elementView == null)
        throw new ArgumentNullException(nameof(elementView));

      if (animatedView == null)
        throw new ArgumentNullException(nameof(animatedView));

      CheckIsSetupCompleted();

      SoundEffect soundEffect = SoundEffect.None;
      switch (comboType)
      {
        case ComboType.Line:
          soundEffect = SoundEffect.LineComboApply;
          break;
        case ComboType.Bomb:
          soundEffect = SoundEffect.BombComboApply;
          break;
        case ComboType.Dynamite:
          soundEffect = SoundEffect.DynamiteComboApply;
          break;
        case ComboType.Rainbow:
          soundEffect = SoundEffect.RainbowComboApply;
          break;
      }

      // The object manager is resolved from the container here, not taken from the stored field.
      var animation = new GameplayAnimatedViewAnimation(
        elementView, animatedView, Resolve<IObjectManager>(), Resolve<IGameplaySoundFactory>(), Resolve<IGameplayViewFactory>(),
        AnimationId.Destroy, layer: "Gameplay - Animations", removeAfterComplete: true);
      animation.SetSound(soundEffect);
      return animation;
    }

    /// <summary>
    /// Создать анимацию радиального взрыва.
    /// </summary>
    public IAnimation CreateRadialExplosion(Position position)
    {
      CheckIsSetupCompleted();

      return CreateGameplayEffect(AnimationId.RadialExplosion, position);
    }

    /// <summary>
    /// Создать анимацию появления.
    /// </summary>
    public IAnimation CreateAppearAnimation(IGameObject elementView, IGameplayAnimatedView animatedView, string animationLayer)
    {
      if (animatedView == null)
        throw new ArgumentNullException(nameof(animatedView));

      CheckIsSetupCompleted();

      return new GameplayAnimatedViewAnimation(elementView, animatedView, _objectManager, Resolve<IGameplaySoundFactory>(),
        Resolve<IGameplayViewFactory>(), AnimationId.Appear, layer: animationLayer, removeAfterComplete: true);
    }

    /// <summary>
    /// Создать анимацию активации бустера дополнительных ходов.
    /// </summary>
    public IAnimation CreateBoosterMovesActivation(out IAnimation waitForReady)
    {
      CheckIsSetupCompleted();

      // The null-conditional chain turns any missing link up to locationScreen into an explicit
      // InvalidOperationException, instead of failing later inside the animation.
      var gamePanelView =
        Resolve<IUIController>()?.uiView?.locationScreen?.gameUiView.gamePanelView ??
        throw new InvalidOperationException("Game panel can not be found.");

      var boosterMovesAnimation = Resolve<AddMovesAnimation>();
      var targetPosition = (Vector3)_fieldView.bounds.center + new Vector3(0f, GameplayViewSettings.CELL_SIZE); // На 1 клетку выше, чем середина бегового поля

      boosterMovesAnimation.Setup(
        _uiAnimationContainer,
        AnimationId.BoosterMovesApply,
        targetPosition,
        gamePanelView.GetApplyBoosterMovesPoint(),
        BOOSTER_MOVES_FLY_TIME,
        true);

      waitForReady = CreateWaitForEvent(boosterMovesAnimation, "Ready");

      return boosterMovesAnimation;
    }

    /// <summary>
    /// Создать анимацию активации бонуса накопления.
    /// </summary>
    public IAnimation CreateAccumulativeBonusMovesActivation(out IAnimation lockingAnimation)
    {
      CheckIsSetupCompleted();

      var gameUiView =
        Resolve<IUIController>()?.uiView?.locationScreen?.gameUiView ??
        throw new InvalidOperationException("Game UI can not be found.");

      var gamePanelView = gameUiView.gamePanelView ??
                          throw new InvalidOperationException("Game panel can not be found.");

      var accumulativeBonusView = gameUiView.accumulativeBonusView ??
                                  throw new InvalidOperationException("Accumulative bonus panel not found");

      var boosterMovesAnimation = Resolve<AddMovesAnimation>();

      boosterMovesAnimation.Setup(
        _uiAnimationContainer,
        AnimationId.AccumulativeBonusMoves,
        accumulativeBonusView.chargeSourcePosition,
        gamePanelView.GetApplyBoosterMovesPoint(),
        ACCUMULATIVE_BONUS_MOVES_FLY_TIME,
        false);

      lockingAnimation = CreateWaitForEvent(boosterMovesAnimation, "Ready");

      return boosterMovesAnimation;
    }

    /// <summary>
    /// Создать анимацию активации. Не блокирует закрытие экрана игры.
    /// </summary>
    public IAnimation CreateAccumulateBonusActivation()
    {
      return Resolve<AccumulateBonusActivationAnimation>();
    }

    /// <summary>
    /// Создать анимацию бустера "Молоток".
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateApplyBoosterHammer(Position position)
    {
      CheckIsSetupCompleted();

      var animation = CreateGameplayEffect(AnimationId.BoosterHammerApply, position,
          sortingOrder: 15, soundEffect: SoundEffect.HammerBoosterApply);

      return animation;
    }

    /// <summary>
    /// Создать анимацию эффекта бустера "Молоток".
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateApplyBoosterHammerEffect(Position position)
    {
      CheckIsSetupCompleted();

      var animation = CreateGameplayEffect(AnimationId.HammerApplyEffect, position,
        sortingOrder: 14);

      return animation;
    }

    /// <summary>
    /// Создать анимацию бустера "Взрывчатки".
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateApplyBoosterExplosive(Position position)
    {
      CheckIsSetupCompleted();

      var view = _fieldView;
      var animation = CreateEffect(
        view.animationContainer,
        Asset.GameplayAnimation(AnimationId.BoosterExplosiveApply),
        view.FieldPointToView(position),
        AnimationId.BoosterExplosiveApply,
        soundEffect: SoundEffect.BoosterExplosiveApply);

      return animation;
    }

    /// <summary>
    /// Создать анимацию бустера "Взрывчатка"
    /// </summary>
    public IAnimation CreateBoosterExplosive(GameContext gameContext, Position position)
    {
      CheckIsSetupCompleted();

      var animation = CreateRadialDetonationEffect(position);

      return animation;
    }

    /// <summary>
    /// Создать Tween задержку.
    /// </summary>
    /// <param name="durationSeconds">Длительность в секундах.</param>
    /// <param name="onComplete">Колбэк, вызванный после завершения задержки.</param>
    public Tween CreateDelay(float durationSeconds, TweenCallback onComplete)
    {
      if (onComplete == null)
        throw new ArgumentNullException(nameof(onComplete));

      CheckIsSetupCompleted();

      return CreateEmptyManualAnimation(durationSeconds)
          .OnComplete(onComplete);
    }

    /// <summary>
    /// Создать анимацию задержки.
    /// </summary>
    /// <param name="durationSeconds">Длительность в секундах.</param>
    public IAnimation CreateDelay(float durationSeconds)
    {
      CheckIsSetupCompleted();

      var tween = CreateEmptyManualAnimation(durationSeconds);
      return CreateTweenAnimation(tween);
    }

    /// <summary>
    /// Создать анимацию, которая выполняет анимацию с задержкой после её выполнения.
    /// </summary>
    public IAnimation CreateDelay(IAnimation animation, float durationSeconds)
    {
      CheckIsSetupCompleted();
      if (animation != null)
      {
        var compositeTask = CreateSequenceAnimation();

        compositeTask.Add(CreateWaitForAnimation(animation));
        compositeTask.Add(CreateDelay(durationSeconds));

        return compositeTask;
      }
      
      // ReSharper disable once TailRecursiveCall
      return CreateDelay(durationSeconds);
    }

    /// <summary>
    /// Создать анимацию, которая выполняет анимацию с задержкой после её выполнения.
    /// </summary>
    public IAnimation CreateDelay(IGameplayAnimatedView animatedView, string eventId, float durationSeconds)
    {
      var animation = CreateSequenceAnimation();

      animation.Add(CreateWaitForEvent(animatedView, eventId));
      animation.Add(CreateDelay(durationSeconds));

      return animation;
    }

    /// <summary>
    /// Создать анимацию полета бонуса.
    /// </summary>
    /// <param name="path">Траектория.</param>
    /// <param name="easingCurve">Движение по кривой.</param>
    /// <param name="container">Контейнер для эффекта.</param>
    /// <param name="gamePanel">[УСТАРЕЛО]Панель с кол-вом ходов для уменьшения.</param>
    /// <param name="delaySeconds">Задержка перед стартом анимации.</param>
    /// <param name="deltaDelay">Дополнительное время на отображение префаба.</param>
    public IAnimation CreateBonusMoveFly(
      IBezierCurve path,
      IEasingComponent easingCurve,
      object container,
      IUIGamePanel gamePanel,
      AnimationContext animationContext,
      float delaySeconds,
      int moveNum,
      out float deltaDelay)
    {
      if (easingCurve == null)
        throw new ArgumentNullException(nameof(easingCurve));

      if (container == null)
        throw new ArgumentNullException(nameof(container));

      if (animationContext == null)
        throw new ArgumentNullException(nameof(animationContext));

      CheckIsSetupCompleted();

      //--- Получение префаба эффекта и установка позиции его
      var comet = _prefabController
      .Instantiate<BonusMoveComet>(Asset.GameplayAnimation(AnimationId.BonusMoveActivation), container);


      // The prefab must contain a BonusMoveComet component. A failed instantiate is treated as a
      // hard error.
      if (comet == null)
      {
        throw new InvalidOperationException("Instantiate bonus move comet prefab failed.");
      }

      var flySpeed = comet.flySpeed;
      var fadeTime = comet.fadeTime;

      var cometTransform = comet.transform;
      var cometTrailRenderer = comet.trailRenderer;
      var cometRenderer = comet.cometRenderer;
      var soundFactory = Resolve<IGameplaySoundFactory>();

      // Zero speed would make the flight time infinite, and missing renderers would break the
      // fades below, so the values are checked before anything is tweened.
      if (cometTrailRenderer == null || cometRenderer == null || flySpeed <= 0 || fadeTime <= 0)
      {
        throw new InvalidOperationException(
          $"Invalid bonus move comet values (trailRenderer={cometTrailRenderer}, cometRenderer={cometRenderer}, flySpeed={flySpeed}, fadeTime={fadeTime}");
      }

      var appear = CreateSequence();

      // The comet's position and heading are taken from the curve at parameter 0.
      var head = path.GetPointAndRotation2D(0);
      cometTransform.position = head.position;
      cometTransform.rotation = head.rotation;
      // Clearing the trail removes any streak from where the prefab was first placed.
      cometTrailRenderer.Clear();

      appear.AppendInterval(delaySeconds);

      // With a start delay, the comet stays hidden until the delay ends. The null check covers a
      // comet that was destroyed meanwhile.
      if (delaySeconds > 0)
      {
        comet.SetActive(false);
        appear.AppendCallback(() =>
        {
          if (comet != null)
          {
            comet.SetActive(true);
          }
        });
      }

      var length = path.GetApproximateLength();

      // Short paths get a proportionally shorter trail. For example, length 4 multiplies the time
      // by 0.4, and anything at or below 1 is then raised to exactly 1.
      if (length < STANDARD_LENGTH_COMET_TAIL)
        cometTrailRenderer.time *= length / STANDARD_LENGTH_COMET_TAIL;
      if (cometTrailRenderer.time <= 1)
        cometTrailRenderer.time = 1f;

      var staticTime = length / flySpeed;
      deltaDelay = staticTime < 0.4f ? 0.4f - staticTime : 0f;

      // Проигрывание звука
      appear.AppendCallback(() =>
      {
        soundFactory?.PlaySoundEffect(SoundEffect.BonusMoveActivationFly);
      });

      var bonusMove = cometTransform.DoPath(path, staticTime, true);
      easingCurve.SetEase(bonusMove);
      appear.Append(bonusMove);
      //------------------------------------------------
      //--- Исчезновение и деактивация
      var fadeSequence = CreateSequence();
      // The fades are inserted at the full delay-plus-flight time inside a separate sequence. For
      // example, a 0.5 s delay and a 0.3 s flight start the fades at 0.8 s, assuming both
      // sequences start together.
      var appearDuration = appear.Duration(); // Ждем конца анимации прилета

      // Плавно исчезает спрайт и шлейф кометы
      fadeSequence.Insert(appearDuration, cometRenderer.DOFade(0, fadeTime)); // Плавное затухание
      fadeSequence.Insert(appearDuration, cometTrailRenderer.material.DOFade(0, fadeTime)); // Удаление хвоста

      // Авто-удаление
      var prefabAnimation = animationContext.CreateEntity();
      prefabAnimation.AddAnimation(AnimationId.FadeOut, CreateTweenAnimation(fadeSequence));
      // The context entity destroys the comet's GameObject after its FadeOut animation completes.
      prefabAnimation.AddDestroyOnAnimationComplete(new object[] { comet.gameObject }); // Автоудаление по контексту
      //------------------------------------------------

      return CreateTweenAnimation(appear); // NOTE: Возврат наружу, на время прилета. Все остальное проигрывается сзади.
    }

    /// <summary>
    /// Создать анимацию активации бонуса.
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateRainbowActivationCharge(Position sourcePos, Position targetPos, float delay = -1)
    {
      CheckIsSetupCompleted();

      var view = Resolve<RainbowActivationChargeAnimation>();
      view.Setup(_fieldView, _viewRandomGenerator, sourcePos, targetPos, delay);

      return view;
    }

    /// <summary>
    /// Создать анимацию эффекта супер комбо с радужным бонусом.
    /// </summary>
    public IAnimation CreateRainbowSuperComboFlash(Position position)
    {
      CheckIsSetupCompleted();

      return CreateGameplayEffect(AnimationId.TurningBonus, position);
    }

    /// <summary>
    /// Создать анимацию появления вокруг бонуса
    /// </summary>
    public IAnimation CreateBonusMoveAppear(IGameObject entityView, GameEntity entity)
    {
      if (entityView == null)
        throw new ArgumentNullException(nameof(entityView));

      CheckIsSetupCompleted();

      Sequence toZero = DOTween.Sequence();
      toZero.Join(entityView.GetGameObject().transform.DOScale(0f, 0f));
      toZero.Join(CreateFade(entityView, 0f, 0f));

      Sequence appear = DOTween.Sequence();
      appear.Append(toZero);
      appear.Append(entityView.GetGameObject().transform.DOScale(1f, APPEAR_ANIMATION_DURATION));
      appear.Join(CreateFade(entityView, 1f, APPEAR_ANIMATION_DURATION));

      Sequence activation = DOTween.Sequence();
      activation.InsertCallback(0f, () =>
      {
        // The entity position is read when the callback runs, so it reflects the entity's position
        // at play time.
        var effect = CreateGameplayEffect(AnimationId.TurningBonus, entity.position.value);

        effect.Execute((result) =>
        {
          if (result.error != null)
            ULog.Warn($"Play animation BonusMoveActivationAppear failed with error: {result.error}");
        });
      });

      appear.Join(activation);

      var soundEffectTask = Resolve<GameplayPlaySoundEffect>();
      soundEffectTask.Setup(SoundEffect.BonusMoveActivationReplace);

      var compositeTask = CreateParallelAnimation();
      compositeTask.Add(soundEffectTask);

      compositeTask.Add(CreateTweenAnimation(appear));

      return compositeTask;
    }

    /// <summary>
    /// Fades the new element in while the old one shrinks, with no extra hold time.
    /// </summary>
    public IAnimation CreateBonusReplaceElement(IGameObject oldElement, IGameObject newElement)
    {
      CheckIsSetupCompleted();

      return CreateReplaceElementAnimation(oldElement, newElement);
    }

    /// <summary>
    /// The new element's alpha is set to 0 at build time, so it is invisible before the animation
    /// plays. The old element shrinks to zero while the new one fades in over 0.2 s.
    /// </summary>
    private IAnimation CreateReplaceElementAnimation(IGameObject oldElement, IGameObject newElement, float endDelay = 0)
    {
      var oldElementGameObject = oldElement.GetGameObject();
      var newElementGameObject = newElement.GetGameObject();

      if (oldElementGameObject == null)
        throw new ArgumentNullException(nameof(oldElement));

      if (newElementGameObject == null)
        throw new ArgumentNullException(nameof(newElement));

      CheckIsSetupCompleted();

      SetAlpha(newElement, 0);

      var animation = CreateSequence();

      animation.Join(oldElementGameObject.transform.DOScale(0f, APPEAR_ANIMATION_DURATION));
      animation.Join(CreateFade(newElement, 1f, APPEAR_ANIMATION_DURATION));

      // A joined empty tween makes the sequence last max(0.2, endDelay). For example, 0.5 keeps
      // the replace step running for 0.5 s.
      if (endDelay > 0)
        animation.Join(CreateEmptyManualAnimation(endDelay));

      return CreateTweenAnimation(animation);
    }

    /// <summary>
    /// Создать анимацию замены элемента на элемент от комбо радуги.
    /// </summary>
    public IAnimation CreateRainbowComboReplaceElement(IGameObject oldElement, IGameObject newElement, Position sourcePos, Position targetPos,
        out IAnimation waitForReady, float delay = -1)
    {
      if (oldElement == null)
        throw new ArgumentNullException(nameof(oldElement));

      if (newElement == null)
        throw new ArgumentNullException(nameof(newElement));

      CheckIsSetupCompleted();

      var applyRainbowComboChargeAnimation = CreateRainbowActivationCharge(sourcePos, targetPos, delay);

      var sequenceAnimation = CreateSequenceAnimation();
      sequenceAnimation.Add(CreateSetViewActive(newElement, false));
      sequenceAnimation.Add(CreateWaitForEvent(applyRainbowComboChargeAnimation, "Hit"));
      sequenceAnimation.Add(CreateSetViewActive(newElement, true));

      var replaceElementAnimation = CreateReplaceElementAnimation(oldElement, newElement, .5f);

      IGameplayAnimatedView gameplayAnimatedView = newElement.GetComponent<IGameplayAnimatedView>();

      IAnimation appearAnimation = null;
      if (gameplayAnimatedView != null)
        appearAnimation = new GameplayAnimatedViewAnimation(
          newElement, gameplayAnimatedView, _objectManager, Resolve<IGameplaySoundFactory>(),
          Resolve<IGameplayViewFactory>(),
          AnimationId.Appear, removeAfterComplete: true);

      var appearAnimationWrap = appearAnimation != null
        ? CreateParallelAnimation(
          replaceElementAnimation,
          appearAnimation
        )
        : replaceElementAnimation;

      sequenceAnimation.Add(appearAnimationWrap);

      waitForReady = CreateWaitForAnimation(appearAnimationWrap);

      var resultAnimation = CreateParallelAnimation(
          applyRainbowComboChargeAnimation,
          sequenceAnimation
      );

      return resultAnimation;
    }

    /// <summary>
    /// Создать анимацию замены элемента на элемент от бонуса Шкатулка.
    /// </summary>
    public IAnimation CreateCasketCrystalReplaceElement(
      [NotNull] IAnimationEventDispatcher readyEventDispatcher,
      [NotNull] IGameObject oldElementView,
      [NotNull] IGameObject newElementView,
      [NotNull] GameEntity newElement,
      [CanBeNull] IBezierCurve curve,
      [CanBeNull] IEasingComponent easingComponent,
      Vector3 fromPosition,
      Vector3 toPosition,
      int index,
      int total)
    {
      if (newElement == null)
      {
        throw new ArgumentNullException(nameof(newElement));
      }
      
      var oldElementGameObject = oldElementView.GetGameObject();
      var newElementGameObject = newElementView.GetGameObject();

      if (oldElementGameObject == null)
        throw new ArgumentNullException(nameof(oldElementView));

      if (newElementGameObject == null)
        throw new ArgumentNullException(nameof(newElementView));

      CheckIsSetupCompleted();

      var om = _objectManager;
      // The original layer is saved first so that it can be restored by the last step of the
      // returned animation.
      var oldNewElementSortingLayer = GetSortingLayer(om, newElementView);

      // Crystals with a higher index draw above those with a lower one while they fly.
      om.SetSortingGroup(newElementView, "Gameplay - Animations", index + 1);
      var scaleFrom = CASKET_SCALE_FROM;
      var angle = GeometryUtil.GetAngleXY(fromPosition, toPosition);
      // Flights pointing left, with an angle beyond ±90 degrees, start tilted +30 degrees; all
      // others start at -30 degrees.
      var direction = angle > 90 || angle < -90 ? 1: -1;
      // Zero scale hides the crystal until its staggered start, when it snaps to 0.35.
      newElementGameObject.transform.localScale = new Vector3(0, 0, 1);
      newElementGameObject.transform.position = fromPosition;
      newElementGameObject.transform.localEulerAngles = new Vector3(0, 0, CASKET_ROTATE_FROM_DEGREES * direction);
      // For example, 5 units without a curve gives a 0.2 s flight.
      var duration = curve != null ? curve.GetApproximateLength() / CASKET_FLY_SPEED_UNITS_PER_SECOND : Vector3.Distance(fromPosition, toPosition) / CASKET_FLY_SPEED_UNITS_PER_SECOND;
      var flyDelay = index * (CASKET_REPLACE_DELAY_SECONDS / total);
      var animation = CreateSequence();
      animation.Insert(flyDelay, newElementGameObject.transform.DOScale(scaleFrom, 0));
      animation.Insert(flyDelay, newElementGameObject.transform.DOScale(CASKET_SCALE_TO, duration).SetEase(easingComponent));
      // Only curved flights tween the tilt back to 0. A straight flight keeps its initial tilt.
      if (curve != null)
      {
        animation.Insert(flyDelay, newElementGameObject.transform.DoPath(curve, duration, false).SetEase(easingComponent));
        animation.Insert(flyDelay, newElementGameObject.transform.DORotate(new Vector3(0, 0, CASKET_ROTATE_TO_DEGREES), duration));
      }
      else
      {
        animation.Insert(flyDelay, newElementGameObject.transform.DOMove(toPosition, duration).SetEase(easingComponent));
      }
      var animationContainer = CreateSequenceAnimation();
      if (readyEventDispatcher != null)
      {
        animationContainer.Add(CreateWaitForEvent(readyEventDispatcher, "Ready"));
      }
      animationContainer.Add(
        CreateTweenAnimation(animation)
      );
      var parallelAnimation = CreateParallelAnimation();
      // When the flight ends, the crystal moves to the effect layer with order 3, so the replace
      // effect drawn at order 4 appears above it.
      parallelAnimation.Add(this.CreateSetSortingLayer(newElementView, new SortingLayer("Gameplay - MainLayer - Effect", sortingOrder: 3)));
      // Bone followers attach the old element to the Target bone and the new element to the Source
      // bone, so both move with the effect's skeleton.
      parallelAnimation.Add(
        CreateGameplayEffect(
          GameplayPrefabId.CasketReplace,
          AnimationId.CasketReplace,
          AnimationId.CasketReplace.ToString(),
          toPosition,
          layer: "Gameplay - Animations"
        ).SetBoneFollowers(new []
        {
          new BoneFollowerParams(
            oldElementView,
            GameplayAnimationBoneId.Target.ToString()
          ),
          new BoneFollowerParams(
            newElementView,
            GameplayAnimationBoneId.Source.ToString()
          ),
        })
      );
      parallelAnimation.Add(
        CreateGameplayEffect(
          GameplayPrefabId.CasketReplace,
          AnimationId.CasketReplaceEffect,
          AnimationId.CasketReplaceEffect.ToString(),
          toPosition,
          layer: "Gameplay - MainLayer - Effect",
          sortingOrder: 4
        )
      );

      animationContainer.Add(parallelAnimation);
      // Runs after the effects, putting the crystal back into the sorting layer it had before this
      // method.
      animationContainer.Add(this.CreateSetSortingLayer(newElementView, oldNewElementSortingLayer));
      return animationContainer;
    }

    /// <summary>
    /// Создать анимацию активации Шкатулки
    /// </summary>
    public IGameplayAnimatedViewAnimation CreateCasketActivate(
      [NotNull] IGameObject casketView
    )
    {
      if (casketView == null)
      {
        throw new ArgumentNullException(nameof(casketView));
      }
      CheckIsSetupCompleted();

      var animatedView = casketView.GetComponent<IGameplayAnimatedView>();

      if (animatedView != null)
      {
        return new GameplayAnimatedViewAnimation(casketView, animatedView, _objectManager, Resolve<IGameplaySoundFactory>(),
          Resolve<IGameplayViewFactory>(), AnimationId.Activate, removeAfterComplete: true);
      }
      return null;
    }

    /// <summary>
    /// Создать анимацию изменения счетчика ходов.
    /// </summary>
    public IAnimation CreateChangeMoveCounter(IUIGamePanel gamePanel, int movesCount, float delaySeconds = 0.0f)
    {
      CheckIsSetupCompleted();

      return new MovesCountAnimation(_tweenManager, _objectManager, gamePanel, movesCount, delaySeconds);
    }

    /// <summary>
    /// Создать анимацию "Потеря здоровья".
    /// </summary>
    /// <param name="view">Представление элемента.</param>
    /// <param name="type">Тип объекта. Используется для выбора настроек.</param>
    /// <param name="healthLeft">Оставшееся здоровье.</param>
    public IAnimation CreateLoseHealth(IGameObject view, ElementType type, int healthLeft)
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      // IsDefined also rejects numbers cast to ElementType that have no named member.
      if (type == ElementType.None || !Enum.IsDefined(typeof(ElementType), type))
        throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(ElementType));

      // A casket may reach 0 remaining health; every other type must keep at least 1.
      var minHealth = 1;
      if (type == ElementType.Casket)
        minHealth = 0;
      if (healthLeft < minHealth)
        throw new ArgumentOutOfRangeException(nameof(healthLeft), healthLeft, $"Value should be greater than or equal to {minHealth}");

      CheckIsSetupCompleted();

      var animatedView = view.GetComponent<IGameplayAnimatedView>();

      IAnimation elementAnimation = null;
      if (animatedView != null)
      {
        elementAnimation = new GameplayAnimatedViewAnimation(view, animatedView, _objectManager, Resolve<IGameplaySoundFactory>(),
          Resolve<IGameplayViewFactory>(), AnimationId.LoseHealth, healthLeft: healthLeft, removeAfterComplete: true);
      }

      IAnimation effectAnimation = null;
      // Glass gets its effect on the substrate effect layer and Crate or Ice on the animations
      // layer. Other types get no effect.
      switch (type)
      {
        case ElementType.Glass:
          effectAnimation = CreateLoseHealthEffect(view, type, healthLeft, "Gameplay - Substrate - Effect");
          break;

        case ElementType.Crate:
        case ElementType.Ice:
          effectAnimation = CreateLoseHealthEffect(view, type, healthLeft, "Gameplay - Animations");
          break;
      }

      if (effectAnimation != null)
      {
        return CreateParallelAnimation(elementAnimation, effectAnimation);
      }
      else
      {
        // May be null when the view has no animated component and the type has no effect.
        return elementAnimation;
      }
    }

    /// <summary>
    /// Создать анимацию "Уничтожение". Убирает объект с поля.
    /// </summary>
    /// <param name="view">Представление элемента.</param>
    /// <param name="type">Тип объекта. Используется для выбора настроек.</param>
    public IAnimation CreateCollect(IGameObject view, ElementType type)
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      if (type == ElementType.None || !Enum.IsDefined(typeof(ElementType), type))
        throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(ElementType));

      CheckIsSetupCompleted();

      var animatedView = view.GetComponent<IGameplayAnimatedView>();
      if (animatedView != null)
      {
        var layerType = type.GetLayerType();
        var layer = layerType == ElementLayerType.Substrate
          ? "Gameplay - Substrate - Effect"
          : "Gameplay - Animations";

        var animation = new GameplayAnimatedViewAnimation(view, animatedView, _objectManager, Resolve<IGameplaySoundFactory>(),
           Resolve<IGameplayViewFactory>(), AnimationId.Destroy, layer: layer, removeAfterComplete: true);

        return animation;
      }
      else if (type == ElementType.Crystal)
      {
        var destroyAnimation = Resolve<DestroyAnimation>();
        destroyAnimation.Setup(_fieldView, view, AnimationId.Destroy);

        return destroyAnimation;
      }

      return null;
    }

    /// <summary>
    /// Создать анимацию "Уничтожение при совпадении".
    /// Убирает объект с поля.
    /// </summary>
    /// <param name="view">Представление элемента.</param>
    public IAnimation CreateMatchedCollect(IGameObject view)
    {
      CheckIsSetupCompleted();

      var destroyAnimation = Resolve<DestroyAnimation>();
      destroyAnimation.Setup(_fieldView, view, AnimationId.MatchDestroy);

      return destroyAnimation;
    }

    /// <summary>
    /// Создать анимацию сбора элемента цели.
    /// </summary>
    public IAnimation CreateGoalElementCollect(
      IGameObject view,
      int goalIndex,
      out IAnimation gameElementLock
    )
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      IUIGoalRenderer goalView = this.GetGoalView(Resolve<IUIController>(), goalIndex);
      CheckIsSetupCompleted();

      gameElementLock = CreateDelay(.3f);

      var animation = Resolve<GoalGoalElementCollectAnimation>();
      animation.Setup(_uiAnimationContainer, goalView, view);

      return animation;
    }

    /// <summary>
    /// Создать анимацию сбора больших статуэток цели.
    /// </summary>
    public IAnimation CreateStatuetteElementCollect(
      IGameObject view,
      Vector2Int size,
      Direction2D direction,
      int goalIndex,
      out IAnimation gameElementLock
    )
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      IUIGoalRenderer goalView = this.GetGoalView(Resolve<IUIController>(), goalIndex);
      CheckIsSetupCompleted();

      gameElementLock = CreateDelay(.3f);

      var animation = Resolve<StatuetteCollectAnimation>();
      animation.Setup(_uiAnimationContainer, goalView, view, size, direction);

      return animation;
    }

    /// <summary>
    /// Создает анимацию сбора для элемента, участвующего в совпадении и при этом относящегося к элементам комбо.
    /// </summary>
    /// <param name="mainElementView">Представление элемента, в месте которого выполнилась комбинация.</param>
    /// <param name="elementViews">Представления элементов, включенные в комбинацию (без mainElement).</param>
    /// <param name="ready2AppearAnimation">Анимация ожидания, после которой начнет выполняться анимация появления комбо бонуса.</param>
    public IAnimation CreateComboMatchCollect(
        IGameObject mainElementView, List<IGameObject> elementViews,
        out IAnimation ready2AppearAnimation)
    {
      if (mainElementView == null)
        throw new ArgumentNullException(nameof(mainElementView));

      if (elementViews == null || elementViews.Count <= 0)
        throw new ArgumentNullOrEmptyException(nameof(elementViews), elementViews);

      CheckIsSetupCompleted();

      _objectManager.SetSortingGroup(mainElementView, "Gameplay - Animations", 5);

      var effectListBoneFollowers = new BoneFollowerParams(
          mainElementView,
          GameplayAnimationBoneId.MainElement.ToString(),
          true);

      var effectList = CreateGameplayEffect(GameplayPrefabId.ComboGrid, AnimationId.ComboGrid,
        ComboGridAnimationEffect.ComboGridMainElement.ToString(),
        layer: "Gameplay - Animations", position: mainElementView.position)
          .SetBoneFollowers(new BoneFollowerParams[] { effectListBoneFollowers});


      var comboGridAnimations = CreateParallelAnimation();
      comboGridAnimations.Add(effectList);

      var flyDuration = .24f;
      var creatorPosition = mainElementView.position;

      var comboElementsCount = elementViews.Count;
      for (var i = 0; i < comboElementsCount; i++)
      {
        var elementView = elementViews[i];
        _objectManager.SetSortingGroup(elementView, "Gameplay - MainLayer - Effect");

        var elementBoneFollowers = new BoneFollowerParams(
            elementView,
            GameplayAnimationBoneId.Element.ToString(),
            true);

        var comboElementModel = CreateGameplayEffect(GameplayPrefabId.ComboGrid, AnimationId.ComboGrid,
          ComboGridAnimationEffect.ComboGridElement.ToString(),
          layer: "Gameplay - Animations", position: elementView.position);
        comboElementModel.SetBoneFollowers(new BoneFollowerParams[] { elementBoneFollowers });

        comboGridAnimations.Add(comboElementModel);
        comboGridAnimations.Add(
          // Ограничиваем начало полета кометы, иначе она немного подлетает снизу (при подлете флай выезжает за счет шлейфа)
          CreateTweenAnimation(
            comboElementModel
              .DoMove(elementView.position, creatorPosition, flyDuration)
              .SetDelay(.14f)
          )
        );
      }

      var effect = CreateGameplayEffect(GameplayPrefabId.ComboGrid, AnimationId.ComboGrid, ComboGridAnimationEffect.ComboGridEffect.ToString(),
        layer: "Gameplay - Animations", position: mainElementView.position, sortingOrder: 6);

      comboGridAnimations.Add(effect);

      ready2AppearAnimation = CreateWaitForEvent(effectList, "Ready");

      return comboGridAnimations;
    }

    /// <summary>
    /// Создать анимацию "Уничтожение при совпадении".
    /// Убирает объект с поля.
    /// </summary>
    /// <param name="view">Представление элемента.</param>
    public IAnimation CreateCrystalMatchedEffect(IGameObject view)
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      CheckIsSetupCompleted();

      var effect = CreateGameplayEffect(GameplayPrefabId.Crystal, AnimationId.MatchDestroyEffect, AnimationId.MatchDestroyEffect.ToString(),
        layer: "Gameplay - MainLayer - Effect", position: view.position);

      return effect;
    }

    /// <summary>
    /// Создать анимацию увеличения счетчика ходов.
    /// </summary>
    public IAnimation CreateAddMovesAnimation(IUIGamePanel gamePanel, int movesFrom, int movesTo)
    {
      if (gamePanel == null)
        throw new ArgumentNullException(nameof(gamePanel));

      CheckIsSetupCompleted();

      var pathTween = CreateSequence();
      pathTween.AppendCallback(() =>
      {
        gamePanel.moveCount = movesFrom;
      });
      for (var moveCount = movesFrom + 1; moveCount <= movesTo; moveCount++)
      {
        // A copy is needed because a for-loop variable is shared across iterations, so every
        // callback would otherwise read the final value.
        var move = moveCount;
        pathTween.AppendInterval(0.15f);
        pathTween.AppendCallback(() =>
        {
          gamePanel.moveCount = move;
        });
      }

      return CreateTweenAnimation(pathTween);
    }

    /// <summary>
    /// Создать анимацию перемешивания элемента с элементом с одного положения на другое.
    /// </summary>
    public IAnimation CreateShuffle(IGameObject view, Position from, Position to)
    {
      if (view == null)
        throw new ArgumentNullException(nameof(view));

      if (from == to)
        throw new ArgumentException("Positions 'from' and 'to' should differ.");

      CheckIsSetupCompleted();

      var transform = view.GetGameObject().transform;

      var sourcePositionInView = _fieldView.FieldPointToView(from);
      var targetPositionInView = _fieldView.FieldPointToView(to);

      transform.position = sourcePositionInView;

      return CreateTweenAnimation(transform.DOMove(targetPositionInView, SHUFFLE_DURATION));
    }

    /// <summary>
    /// Создать анимацию подсказки для возможности свапа элементов.
    /// </summary>
    public IAnimation CreateSwapHint(
      IFieldView fieldView,
      IGameObject source, IGameObject target, IGameObject[] matched,
      ElementType targetElementType,
      Position sourcePosition = default, Position targetPosition = default)
    {
      var viewFactory = Resolve<IGameplayViewFactory>();
      var hintAnimation = new SwapHintAnimation(
        viewFactory, _objectManager, this,
        fieldView, source, target, matched, targetElementType, sourcePosition, targetPosition);
      return hintAnimation;
    }

    /// <summary>
    /// Создать анимацию подсказки для возможности нажатия на супер комбо.
    /// </summary>
    public IAnimation CreateSuperComboSwapHint(
      IFieldView fieldView,
      [NotNull] IGameObject sourceElement,
      [NotNull] IGameObject targetElement,
      Position sourcePosition, Position targetPosition)
    {
      if (fieldView == null)
        throw new ArgumentNullException(nameof(fieldView));

      if (sourceElement == null)
        throw new ArgumentNullException(nameof(sourceElement));

      if (targetElement == null)
        throw new ArgumentNullException(nameof(targetElement));

      var viewFactory = Resolve<IGameplayViewFactory>();
      if (viewFactory == null)
        throw new InvalidOperationException("viewFactory not found");

      var soundFactory = Resolve<IGameplaySoundFactory>();
      if (soundFactory == null)
        throw new InvalidOperationException("soundFactory not found");

      var sourcePositionInView = fieldView.FieldPointToView(sourcePosition);
      var targetPositionInView = fieldView.FieldPointToView(targetPosition);

      var isHorizontal = sourcePosition.x - targetPosition.x != 0;

      var rotationAngle = 0f;
      Vector3 position;
      Vector3? scale = null;
      if (isHorizontal)
      {
        position = new Vector3(
          sourcePositionInView.x + (targetPositionInView.x - sourcePositionInView.x) * 0.5f,
          sourcePositionInView.y,
          0
        );

        if (sourcePosition.x > targetPosition.x)
          scale = new Vector3(-1, 1, 1);
      }
      else
      {
        position = new Vector3(
          sourcePositionInView.x,
          sourcePositionInView.y + (targetPositionInView.y - sourcePositionInView.y) * 0.5f,
          0
        );
        rotationAngle = sourcePosition.y > targetPosition.y ? -90 : 90;
      }

      var rotation = new Vector3(0, 0, rotationAngle);

      var animationView = viewFactory.GetAnimationView<IGameplayAnimatedView>(Asset.GameplayAnimation(GameplayPrefabId.MoveHint), fieldView.animationContainer,
        position);
      animationView.rotation = rotation;

      // The target element follows the Left bone and the source element the Right bone. Each also
      // records its current position, scale and rotation.
      var sourceBoneFollowers = new BoneFollowerParams(
          targetElement,
          GameplayAnimationBoneId.Left.ToString(), false,
          new BoneFollowerOriginalViewParams(
              targetElement.position, targetElement.localScale, targetElement.rotation));

      var targetBoneFollowers = new BoneFollowerParams(
          sourceElement,
          GameplayAnimationBoneId.Right.ToString(), false,
          new BoneFollowerOriginalViewParams(
              sourceElement.position, sourceElement.localScale, sourceElement.rotation));

      var parallelAnimation = CreateParallelAnimation();

      var swapHintAnimationModel = new GameplayPlayAnimatedViewAnimation(
          _objectManager, soundFactory, Resolve<IGameplayViewFactory>(), animationView,
          animationView.component, AnimationId.SuperComboHint.ToString());
        // The hint loops and is released after playing.
        swapHintAnimationModel.SetLoop(true);
        swapHintAnimationModel.SetBoneFollowers(sourceBoneFollowers, targetBoneFollowers);
        swapHintAnimationModel.SetReleaseAfterPlay();

      var swapHintAnimationEffect = new GameplayEffectAnimation(
        _objectManager, viewFactory, soundFactory,
        _fieldView.animationContainer,
        Asset.GameplayAnimation(AnimationId.MoveHint),
        AnimationId.SuperComboEffect,
        position,
        sortingOrder: 4);

      // The effect uses the same loop, mirror scale and rotation as the hint, so the two line up.
      swapHintAnimationEffect.SetLoop(true);
      swapHintAnimationEffect.SetScale(scale);
      swapHintAnimationEffect.SetRotation(rotation);

      parallelAnimation.Add(swapHintAnimationModel);
      parallelAnimation.Add(swapHintAnimationEffect);

      return parallelAnimation;
    }

    #endregion

    #region Create methods

    /// <summary>
    /// Every tween built by this factory goes through here with manual updating.
    /// </summary>
    public IAnimation CreateTweenAnimation(Tween tween)
    {
      CheckIsSetupCompleted();

      return CreateTweenAnimation(tween, UpdateType.Manual);
    }

    /// <summary>
    /// Sorting order 10 places the detonation below the destroying-element effect, which uses 11.
    /// </summary>
    public IAnimation CreateRadialDetonationEffect(Position position)
    {
      return CreateRadialExplosionEffect(RadialExplosionAnimationEffect.DetonationEffect, position, sortingOrder: 10);
    }

    /// <summary>
    /// The detonation starts only after the given animation completes.
    /// </summary>
    public IAnimation CreateRadialDetonationEffect(IAnimation animation, Position position)
    {
      if (animation == null)
        throw new ArgumentNullException(nameof(animation));

      var effectAnimation = CreateRadialDetonationEffect(position);

      var compositeTask = CreateSequenceAnimation();
      compositeTask.Add(CreateWaitForAnimation(animation));
      compositeTask.Add(effectAnimation);

      return compositeTask;
    }

    public IAnimation CreateSuperComboRadialDetonationEffect(Position position, AnimationId animationId, SoundEffect soundEffect = SoundEffect.None)
    {
      CheckIsSetupCompleted();

      return CreateGameplayEffect(GameplayPrefabId.SuperComboExplosion, animationId, animationId.ToString(), position, soundEffect: soundEffect);
    }

    /// <summary>
    /// Drawn on the substrate effect layer, so it appears beneath the field elements' layers.
    /// </summary>
    public IAnimation CreateRadialSlotEffect(Position position)
    {
      return CreateRadialExplosionEffect(RadialExplosionAnimationEffect.SlotEffect, position, "Gameplay - Substrate - Effect");
    }

    /// <summary>
    /// Создать радиальный слот-эффект с задержкой ожидания или без.
    /// </summary>
    public IAnimation CreateRadialSlotEffect(IAnimation animation, Position position, float delaySeconds)
    {
      var effectAnimation = CreateRadialSlotEffect(position);

      var compositeTask = CreateSequenceAnimation();

      if (animation != null)
        compositeTask.Add(CreateWaitForAnimation(animation));

      compositeTask.Add(CreateDelay(delaySeconds));
      compositeTask.Add(effectAnimation);

      return compositeTask;
    }

    public IAnimation CreateRadialDestroyingElementEffect(Position position)
    {
      CheckIsSetupCompleted();

      return CreateGameplayEffect(AnimationId.RadialExplosionEffect, position, sortingOrder: 11);
    }

    /// <summary>
    /// The charge animation's Setup reports the replace duration through replaceDurationSeconds.
    /// The panel light animation runs in parallel with the charge.
    /// </summary>
    public IAnimation CreateAccumulativeBonusReplaceElement(
      IGameObject bonusElementView,
      IGameObject oldElementView,
      out float replaceDurationSeconds)
    {
      if (bonusElementView == null)
        throw new ArgumentNullException(nameof(bonusElementView));

      if (oldElementView == null)
        throw new ArgumentNullException(nameof(oldElementView));

      CheckIsSetupCompleted();

      var accumulativeBonusView =
        Resolve<IUIController>()?.uiView?.locationScreen.gameUiView.accumulativeBonusView ??
        throw new InvalidOperationException("Accumulative bonus panel not found");

      var chargeAnimation = Resolve<AccumulativeBonusActivationChargeAnimation>();

      chargeAnimation.Setup(_fieldView, _uiAnimationContainer,
        bonusElementView, oldElementView, accumulativeBonusView.chargeSourcePosition,
        out replaceDurationSeconds);

      var waitPanelLightChange = Resolve<AccumulateBonusActivationAnimation>();

      return CreateParallelAnimation(
        waitPanelLightChange,
        chargeAnimation);
    }

    /// <summary>
    /// The fade animation is passed into the fly so that the two can be coordinated.
    /// </summary>
    public IAnimation CreateLightningFlyToPanel(
      ILightningFadeAnimation fadeAnimation,
      Position position)
    {
      var flyAnimation = Resolve<LightningFlyAnimation>();
      flyAnimation.Setup(_fieldView, _uiAnimationContainer, fadeAnimation, position);

      return flyAnimation;
    }

    public ILightningFadeAnimation CreateLightningFade()
    {
      CheckIsSetupCompleted();

      return Resolve<LightningFadeAnimation>();
    }

    /// <summary>
    /// The accumulate animation for lightningCount starts only after flyAnimation completes.
    /// </summary>
    public IAnimation CreateAccumulateBonus(IAnimation flyAnimation, int lightningCount)
    {
      CheckIsSetupCompleted();

      if (flyAnimation == null)
        throw new ArgumentNullException(nameof(flyAnimation));

      var gameUi = Resolve<IUIController>();
      var accumulateBonusAnimation = new AccumulateLightningAnimation(gameUi, lightningCount);

      return CreateAnimationWaitForAnimation(flyAnimation, accumulateBonusAnimation);
    }

    /// <summary>
    /// Hides the new view, waits 0.5 s, shows it and plays BoosterRainbowApply on it.
    /// oldElementLock completes on that animation's "Ready" event.
    /// </summary>
    public IAnimation CreateBoosterRainbowReplaceElement(IGameObject newView, IGameObject oldView, out IAnimation oldElementLock)
    {
      CheckIsSetupCompleted();

      if (newView == null)
        throw new ArgumentNullException(nameof(newView));

      if (oldView == null)
        throw new ArgumentNullException(nameof(oldView));

      var animated = newView.GetComponent<IGameplayAnimatedView>();
      if (animated == null)
        throw new ArgumentException("New view should be animated");

      var boosterActivationAnimation = CreateSequenceAnimation();

      boosterActivationAnimation.Add(CreateSetViewActive(newView, false));
      boosterActivationAnimation.Add(CreateDelay(0.5f));
      boosterActivationAnimation.Add(CreateSetViewActive(newView, true));

      var applyBoosterRainbowAnimation = new GameplayAnimatedViewAnimation(
        newView, animated, _objectManager, Resolve<IGameplaySoundFactory>(), Resolve<IGameplayViewFactory>(),
        AnimationId.BoosterRainbowApply, layer: "Gameplay - MainLayer - Effect", removeAfterComplete: true);

      boosterActivationAnimation.Add(applyBoosterRainbowAnimation);
      oldElementLock = CreateWaitForEvent(applyBoosterRainbowAnimation, "Ready");

      return boosterActivationAnimation;
    }

    /// <summary>
    /// Hides the new view, waits 0.5 s, hides the old view, plays the bombs effect at the cell and
    /// only then shows the new view.
    /// </summary>
    public IAnimation CreateBoosterBombsReplaceElement(IGameObject newView, IGameObject oldView, Position position)
    {
      CheckIsSetupCompleted();

      if (newView == null)
        throw new ArgumentNullException(nameof(newView));

      if (oldView == null)
        throw new ArgumentNullException(nameof(oldView));

      var boosterActivationAnimation = CreateSequenceAnimation();

      boosterActivationAnimation.Add(CreateSetViewActive(newView, false));
      boosterActivationAnimation.Add(CreateDelay(0.5f));
      boosterActivationAnimation.Add(CreateSetViewActive(oldView, false));

      var applyAnimation = CreateGameplayEffect(AnimationId.BoosterBombsApply, position,
          soundEffect: SoundEffect.BoosterBombsApply, soundEffectParams: new SoundEffectParams(1));

      boosterActivationAnimation.Add(applyAnimation);
      boosterActivationAnimation.Add(CreateSetViewActive(newView, true));

      return boosterActivationAnimation;
    }

    public IAnimation CreateShowField(IFieldView fieldView)
    {
      CheckIsSetupCompleted();

      var animation = Resolve<ShowFieldAnimation>();
      animation.Setup(fieldView);

      return animation;
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Drops the references taken in the constructor and in Setup.
    /// </summary>
    protected override void DoManagedDispose()
    {
      _fieldView = null;
      _objectManager = null;
      _viewRandomGenerator = null;
      _prefabController = null;
      _uiAnimationContainer = null;
    }

    /// <summary>
    /// The effect is parented to the view's parent and placed at the view, with healthLeft as its
    /// variation. It returns null, with a warning, when there is no parent.
    /// </summary>
    private IAnimation CreateLoseHealthEffect(IGameObject view, ElementType type, int healthLeft, string layer)
    {
      IAnimation effectAnimation = null;
      var parent = view.GetParent();
      if (parent != null)
      {
        effectAnimation = new GameplayEffectAnimation(
          _objectManager, Resolve<IGameplayViewFactory>(), Resolve<IGameplaySoundFactory>(),
          parent, type, AnimationId.LoseHealthEffect, position: view.position,
        variation: healthLeft, layer: layer);
      }
      else
      {
        LogWarn($"{type} view parent not found!");
      }

      return effectAnimation;
    }

    /// <summary>
    /// Duration is (points − 1 + extra length / CELL_SIZE) × FALL_TIME_PER_CELL. For example, four
    /// points with no extra length give 3 × 0.112 = 0.336 s of linear motion.
    /// </summary>
    private DG.Tweening.Tween CreatePathTween(
      Transform element,
      List<Vector3> path,
      float addedViewPathLength)
    {
      if (path.Count < 2)
        ULog.Error($"Path should consist of more than 1 point");

      var addDuration = path.Count - 1f;
      if (addedViewPathLength > 0)
        addDuration += addedViewPathLength / GameplayViewSettings.CELL_SIZE;

      var duration = addDuration * FALL_TIME_PER_CELL;

      return element.DOPath(
        path.ToArray(),
        duration,
        PathType.Linear, PathMode.Full3D);
    }

    /// <summary>
    /// Saves the current sorting layers at build time. A callback then raises the elements for the
    /// swap, the movement legs are inserted, and a closing callback restores the saved layers
    /// before a 0.1 s tail.
    /// </summary>
    private void AddSwapAnimation(
      [NotNull] Sequence sequence,
      Vector3 source, Vector3 target,
      IGameObject targetElement,
      IGameObject sourceElement,
      IGameObject targetCoverElement,
      IGameObject sourceCoverElement,
      bool isYoyo)
    {
      var om = _objectManager;

      var sourceTransform = sourceElement.GetGameObject().transform;
      var targetTransform = targetElement.GetGameObject().transform;
      var sourceCoverTransform = sourceCoverElement?.GetGameObject().transform;
      var targetCoverTransform = targetCoverElement?.GetGameObject().transform;

      var oldSourceSortingLayer = GetSortingLayer(om, sourceElement);
      var oldTargetSortingLayer = GetSortingLayer(om, targetElement);
      var oldSourceSlaveSortingLayer = GetSortingLayer(om, sourceCoverElement);
      var oldTargetSlaveSortingLayer = GetSortingLayer(om, targetCoverElement);

      sequence.AppendCallback(
        () => { SetSortingLayer(om, sourceElement, targetElement, sourceCoverElement, targetCoverElement); });

      // A plain swap sends sourceElement to the source point and targetElement to the target
      // point. A yoyo swap first sends each to the other point.
      var sourcePositionTo = isYoyo ? target : source;
      var targetPositionTo = isYoyo ? source : target;
      InsertSwapAnimation(sequence, sourceTransform, targetTransform, sourceCoverTransform, targetCoverTransform,
        sourcePositionTo, targetPositionTo, SWAP_ANIMATION_SCALE_UP, SWAP_ANIMATION_SCALE_DOWN);

      // The return leg starts at the current sequence length, after the first 0.3 s leg. It flips
      // which element is raised and reverses the scale pulses.
      if (isYoyo)
      {
        sequence.AppendCallback(
        () => { SetSortingLayer(om, targetElement, sourceElement, targetCoverElement, sourceCoverElement); });

        InsertSwapAnimation(sequence, sourceTransform, targetTransform, sourceCoverTransform, targetCoverTransform,
          source, target, SWAP_ANIMATION_SCALE_DOWN, SWAP_ANIMATION_SCALE_UP, sequence.Duration());
      }

      sequence.AppendCallback(
        () =>
        {
          SetSortingLayer(om, sourceElement, oldSourceSortingLayer);
          SetSortingLayer(om, targetElement, oldTargetSortingLayer);
          SetSortingLayer(om, sourceCoverElement, oldSourceSlaveSortingLayer);
          SetSortingLayer(om, targetCoverElement, oldTargetSlaveSortingLayer);
        });

      sequence.AppendInterval(COMPLETE_DELAY);
    }

    /// <summary>
    /// All moves and scale pulses start at the same time offset. A missing cover transform produces
    /// a null scale sequence.
    /// </summary>
    private void InsertSwapAnimation(
      Sequence sequence,
      Transform sourceTransform, Transform targetTransform,
      Transform sourceCoverTransform, Transform targetCoverTransform,
      Vector3 sourcePositionTo, Vector3 targetPositionTo,
      float sourceScaleTo, float targetScaleTo,
      float position = 0f)
    {
      sequence
        .Insert(position, sourceTransform.DOMove(sourcePositionTo, SWAP_ANIMATION_DURATION))
        .Insert(position, CreateSwapScaleAnimation(sourceTransform, sourceScaleTo))
        .Insert(position, CreateSwapScaleAnimation(sourceCoverTransform, sourceScaleTo))

        .Insert(position, targetTransform.DOMove(targetPositionTo, SWAP_ANIMATION_DURATION))
        .Insert(position, CreateSwapScaleAnimation(targetTransform, targetScaleTo))
        .Insert(position, CreateSwapScaleAnimation(targetCoverTransform, targetScaleTo));
    }

    /// <summary>
    /// The element scales to scaleTo for 0.15 s and back to 1 for 0.15 s. Returns null when there
    /// is no transform.
    /// </summary>
    private Sequence CreateSwapScaleAnimation(Transform transform, float scaleTo, float durationSeconds = 0.15f)
    {
      if (transform != null)
      {
        Sequence sequence = CreateSequence();
        sequence.Insert(0f, transform.DOScale(scaleTo, durationSeconds));
        sequence.Append(transform.DOScale(1f, durationSeconds));

        return sequence;
      }

      return null;
    }

    /// <summary>
    /// Создает пустую анимацию.
    /// </summary>
    /// <param name="durationSeconds">Длительность.</param>
    /// <returns>Пустая анимация.</returns>
    private Tween CreateEmptyManualAnimation(float durationSeconds)
    {
      return DOTween.To(_ => { }, 0f, 0f, durationSeconds).SetUpdate(UpdateType.Manual);
    }

    private Sequence CreateSequence()
    {
      return DOTween.Sequence();
    }

    /// <summary>
    /// The view's active state is set when the resolved task runs, not at build time.
    /// </summary>
    private IAnimation CreateSetViewActive(IGameObject view, bool active)
    {
      var task = Resolve<SetViewActiveAnimation>();
      task.Setup(view, active);

      return task;
    }

    /// <summary>
    /// The rocket gets the stored field view and random generator, and stops at blockPosition if
    /// one is given.
    /// </summary>
    private IGameplayAnimatedViewAnimation CreateLineComboRocketFlyAnimation(
      Position position, Direction2D direction, Position? blockPosition, string sortingLayer = null, int? sortingOrder = null)
    {
      return Resolve<LineComboRocketFlyAnimation>()
          .Setup(_fieldView, _viewRandomGenerator, direction, position, blockPosition, sortingLayer, sortingOrder);
    }

    /// <summary>
    /// Uses the RadialExplosion asset with the effect's name as the animation.
    /// </summary>
    private GameplayEffectAnimation CreateRadialExplosionEffect(
      RadialExplosionAnimationEffect effect, Position position,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0)
    {
      CheckIsSetupCompleted();

      return CreateGameplayEffect(AnimationId.RadialExplosion, effect.ToString(), position,
        layer, sortingOrder);
    }

    /// <summary>
    /// Loads the asset by animation id and converts the cell to a view point, without a named
    /// animation or rotation.
    /// </summary>
    private GameplayEffectAnimation CreateGameplayEffect(
      AnimationId animationId,
      Position position,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0,
      SoundEffect soundEffect = SoundEffect.None,
      SoundEffectParams soundEffectParams = default)
    {
      var effectView = _fieldView;
      return CreateEffect(
        effectView.animationContainer, Asset.GameplayAnimation(animationId),
        effectView.FieldPointToView(position), animationId,
        layer: layer, sortingOrder: sortingOrder, soundEffect: soundEffect, soundEffectParams: soundEffectParams);
    }

    /// <summary>
    /// Like the overload above, but plays a named animation from the same asset, and without sound.
    /// </summary>
    private GameplayEffectAnimation CreateGameplayEffect(
      AnimationId animationId,
      string animationName,
      Position position,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0)
    {
      var effectView = _fieldView;
      return CreateEffect(
        effectView.animationContainer, Asset.GameplayAnimation(animationId),
        effectView.FieldPointToView(position), animationId, animationName,
        layer: layer, sortingOrder: sortingOrder);
    }

    /// <summary>
    /// Loads the asset by prefab id and plays a named animation, with optional rotation and sound.
    /// </summary>
    private GameplayEffectAnimation CreateGameplayEffect(
      GameplayPrefabId prefabId,
      AnimationId animationId,
      string animationName,
      Position position,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0,
      Vector3? rotation = null,
      SoundEffect soundEffect = SoundEffect.None
    )
    {
      var effectView = _fieldView;
      return CreateEffect(
        effectView.animationContainer, Asset.GameplayAnimation(prefabId),
        effectView.FieldPointToView(position), animationId, animationName, layer: layer,
        sortingOrder: sortingOrder, rotation: rotation, soundEffect: soundEffect);
    }

    /// <summary>
    /// Takes a ready view position, so no cell conversion is done.
    /// </summary>
    private GameplayEffectAnimation CreateGameplayEffect(
      GameplayPrefabId prefabId,
      AnimationId animationId,
      string animationName,
      Vector3 position,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0
    )
    {
      var effectView = _fieldView;
      return CreateEffect(
        effectView.animationContainer, Asset.GameplayAnimation(prefabId),
        position, animationId, animationName, layer: layer, sortingOrder: sortingOrder);
    }

    /// <summary>
    /// The only CreateEffect overload that takes a name, and the only one that applies a rotation.
    /// </summary>
    private GameplayEffectAnimation CreateEffect(
      [NotNull] IGameObject parentLayer,
      [NotNull] IAsset effectAsset,
      Vector3 position,
      AnimationId animationId,
      string animationName,
      int variation = -1,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0,
      Vector3? rotation = null,
      SoundEffect soundEffect = SoundEffect.None,
      SoundEffectParams soundEffectParams = default)
    {
      var animation = new GameplayEffectAnimation(
        _objectManager,
        Resolve<IGameplayViewFactory>(),
        Resolve<IGameplaySoundFactory>(),
        parentLayer, effectAsset, animationId, animationName, position, variation, layer, sortingOrder);
      animation.SetRotation(rotation);
      animation.SetSound(soundEffect, soundEffectParams);
      return animation;
    }

    private GameplayEffectAnimation CreateEffect(
      [NotNull] IGameObject parentLayer,
      [NotNull] IAsset effectAsset,
      Vector3 position,
      AnimationId animationId,
      int variation = -1,
      string layer = "Gameplay - Animations",
      int? sortingOrder = 0,
      SoundEffect soundEffect = SoundEffect.None,
      SoundEffectParams soundEffectParams = default)
    {
      var animation = new GameplayEffectAnimation(
        _objectManager,
        Resolve<IGameplayViewFactory>(),
        Resolve<IGameplaySoundFactory>(),
        parentLayer, effectAsset, animationId, position, variation, layer, sortingOrder);
      animation.SetSound(soundEffect, soundEffectParams);
      return animation;
    }

    /// <summary>
    /// The source and its cover go onto the cover effect layer and the target and its cover onto
    /// the main effect layer. Covers get order 2, so they stay above their elements, which get
    /// order 1.
    /// </summary>
    private void SetSortingLayer([NotNull] IObjectManager objectManager,
      IGameObject source, IGameObject target, IGameObject sourceCover, IGameObject targetCover)
    {
      SetSortingLayer(objectManager, source, "Gameplay - Cover - Effect", 1);
      SetSortingLayer(objectManager, sourceCover, "Gameplay - Cover - Effect", 2);

      SetSortingLayer(objectManager, target, "Gameplay - MainLayer - Effect", 1);
      SetSortingLayer(objectManager, targetCover, "Gameplay - MainLayer - Effect", 2);
    }

    /// <summary>
    /// Unlike the SetSortingLayer helpers, the change happens when the returned task runs.
    /// </summary>
    private IAnimation CreateSetSortingLayer(
      [NotNull] IGameObject target,
      SortingLayer sortingLayer
    )
    {
      var animation = Resolve<SetSortingLayerTask>();
      animation.Setup(target, sortingLayer);

      return animation;
    }

    /// <summary>
    /// A null view is skipped, so swaps without covers work with the same code.
    /// </summary>
    private void SetSortingLayer([NotNull] IObjectManager objectManager, [CanBeNull] IGameObject view,
    SortingLayer sortingLayer)
    {
      if (view != null)
        objectManager.SetSortingLayer(view, sortingLayer);
    }

    private void SetSortingLayer([NotNull] IObjectManager objectManager,
      [CanBeNull] IGameObject view,
      [CanBeNull] string sortingLayerName, int? sortingOrder = null)
    {
      if (view != null)
        objectManager.SetSortingGroup(view, sortingLayerName, sortingOrder);
    }

    /// <summary>
    /// A null view yields the default layer. Restoring that layer is harmless, because the setters
    /// skip null views.
    /// </summary>
    private SortingLayer GetSortingLayer([NotNull] IObjectManager objectManager, [CanBeNull] IGameObject view)
    {
      return view != null
        ? objectManager.GetSortingLayer(view)
        : default;
    }

    /// <summary>
    /// Spine elements get their skeleton alpha set. Others get the alpha of their renderer's
    /// material colour. Missing parts only log a warning.
    /// </summary>
    private void SetAlpha(IGameObject element, float value)
    {
      var animation = element.GetComponent<ManualUpdateAnimation>();
      if (animation != null)
      {
        var skeleton = animation.skeleton;
        if (skeleton != null)
          skeleton.A = value;
        else
          LogWarn($"Skeleton for animation {animation} not found.");
      }
      else
      {
        var material = element.GetComponent<Renderer>()?.material;
        if (material != null)
        {
          if (material.HasProperty(Game.View.UnityConst.ShaderPropertyList.color))
          {
            var color = material.color;
            color.a = value;
            material.color = color;
          }
          else
          {
            LogWarn($"Failed to change element alpha with colorless material. Element: {element}. Material: {material}");
          }
        }
        else
        {
          LogWarn($"Failed to change element alpha without renderer or material. Element: {element}");
        }
      }
    }

    /// <summary>
    /// Returns a skeleton alpha tween or a material fade. When neither can be built it logs a
    /// warning and returns null.
    /// </summary>
    private Tween CreateFade(IGameObject element, float endValue, float durationSeconds)
    {
      var animation = element.GetComponent<ManualUpdateAnimation>();
      if (animation != null)
      {
        var skeleton = animation.skeleton;
        if (skeleton != null)
          return skeleton.ToAlpha(endValue, durationSeconds);
        else
          LogWarn($"Skeleton for animation {animation} not found.");
      }
      else
      {
        var material = element.GetComponent<Renderer>()?.material;
        if (material != null)
        {
          if (material.HasProperty("_Color"))
            return material.DOFade(endValue, durationSeconds);
          else
            LogWarn($"Not possible fade element with material without color. Element: {element}. Material: {material}");
        }
        else
        {
          LogWarn($"Not possible fade element without renderer or material. Element: {element}");
        }
      }

      return null;
    }
    #endregion
  }
}
