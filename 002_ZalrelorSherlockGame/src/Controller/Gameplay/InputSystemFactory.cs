/*
 * Creates the Entitas systems that turn touches and drags on the play field into input entities
 * and actions. The input, game and state contexts are injected once and shared by every system
 * created here. Each method passes the subset of contexts it needs, plus call-specific values such
 * as the field view, collider or lock groups. Systems are built directly with new. Only helper
 * services (application state manager, gameplay history, sound factory) come from Resolve, once
 * per call. Disposal nulls the contexts: systems already created keep their own references, but
 * later create calls would pass nulls.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.TouchField;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class InputSystemFactory : FactoryByDependencyInjection, IInputSystemFactory {
    /// <summary>
    /// All three contexts are checked non-null in the constructor and stay set until disposal.
    /// </summary>
    private GameContext _gameContext;
    private InputContext _inputContext;
    private StateContext _stateContext;

    public InputSystemFactory(
        [NotNull] IDependencyInjection dependencyInjection,
        [NotNull] InputContext inputContext,
        [NotNull] GameContext gameContext,
        [NotNull] StateContext stateContext) : base(dependencyInjection) {
      if (inputContext == null) {
        throw new ArgumentNullException(nameof(inputContext));
      }
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }
      if (stateContext == null) {
        throw new ArgumentNullException(nameof(stateContext));
      }

      _inputContext = inputContext;
      _gameContext = gameContext;
      _stateContext = stateContext;
    }

    /// <summary>
    /// Selection is the only one of the three swap/selection systems that also receives the state
    /// context.
    /// </summary>
    public ISelectionSystem CreateSelection() {
      return new SelectionSystem(_inputContext, _gameContext, _stateContext);
    }

    public ISwapInputSystem CreateSwapInput() {
      return new SwapInputSystem(_inputContext, _gameContext);
    }

    /// <summary>
    /// Gets the same two contexts as CreateSwapInput and no state context.
    /// </summary>
    public IDragSwapInputSystem CreteDragSwapInput() {
      return new DragSwapInputSystem(_inputContext, _gameContext);
    }

    /// <summary>
    /// Only fieldView is validated. fieldInputLockGroups is handed to the system as given.
    /// </summary>
    public IEmitTouchSystem CreateEmitTouch(
        IFieldView fieldView,
        IGroup[] fieldInputLockGroups) {
      if (fieldView == null) {
        throw new ArgumentNullException(nameof(fieldView));
      }

      return new EmitTouchSystem(
          fieldView,
          fieldInputLockGroups,
          _inputContext,
          _gameContext,
          _stateContext);
    }

    public IEmitDragSystem CreateEmitDrag(
        IFieldView fieldView,
        IGroup[] fieldInputLockGroups) {
      if (fieldView == null) {
        throw new ArgumentNullException(nameof(fieldView));
      }

      // Differs from CreateEmitTouch by also resolving the application state manager from the
      // container on each call.
      return new EmitDragSystem(
          fieldView,
          Resolve<IApplicationStateManager>(),
          fieldInputLockGroups,
          _inputContext,
          _gameContext,
          _stateContext);
    }

    public IComboTouchActivateSystem CreateComboTouchActivate() {
      // The combo system receives the gameplay history controller, resolved on each call, but not
      // the state context.
      return new ComboTouchActivateSystem(
          Resolve<IGameplayHistoryController>(),
          _inputContext,
          _gameContext);
    }

    public IEntityCleanupSystem CreateEntityCleanup() {
      // Cleanup works only on the input context.
      return new InputEntityCleanupSystem(_inputContext);
    }

    /// <summary>
    /// Both field systems need the field's collider. The outside-emit system also needs the UI area
    /// that intercepts raycasts.
    /// </summary>
    public ITouchFieldSystem CreateTouchField(
        IBoxCollider2D fieldCollider) {
      if (fieldCollider == null) {
        throw new ArgumentNullException(nameof(fieldCollider));
      }

      return new TouchFieldSystem(fieldCollider, _inputContext);
    }

    public IFieldOutsideEmitSystem CreateFieldOutsideEmit(
        IBoxCollider2D fieldCollider,
        IUIRaycastInterceptingArea uiRaycastInterceptingArea) {
      if (fieldCollider == null) {
        throw new ArgumentNullException(nameof(fieldCollider));
      }
      if (uiRaycastInterceptingArea == null) {
        throw new ArgumentNullException(nameof(uiRaycastInterceptingArea));
      }

      return new FieldOutsideEmitSystem(
          _inputContext,
          _stateContext,
          fieldCollider,
          uiRaycastInterceptingArea);
    }

    public IEmitBoosterInputSystem CreateApplyBoosterInput() {
      // Constructor order here is input, state, game, which differs from SelectionSystem's input,
      // game, state.
      return new EmitBoosterInputSystem(
          _inputContext,
          _stateContext,
          _gameContext);
    }

    public IUnavailableActionSystem CreateUnavailableAction() {
      // Needs only the sound factory and the input context, with no game or state access.
      return new UnavailableActionSystem(
          Resolve<IGameplaySoundFactory>(),
          _inputContext);
    }

    /// <summary>
    /// Drops the context references. Created systems are not tracked or disposed here.
    /// </summary>
    protected override void DoManagedDispose() {
      _inputContext = null;
      _gameContext = null;
      _stateContext = null;
    }
  }
}
