using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.TouchField;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Creates the input systems for the gameplay field: swap, drag swap, selection, touch and drag
	/// emitters, combo touch activation, field touch and outside emit, booster input and
	/// unavailable actions. Every create method returns a non-null system, and the factory also
	/// serves as a destroy factory.
	/// </summary>
	public interface IInputSystemFactory : IFactory, IDestroyFactory
	{
		[NotNull]
		ISwapInputSystem CreateSwapInput();

		[NotNull]
		IDragSwapInputSystem CreteDragSwapInput();

		[NotNull]
		ISelectionSystem CreateSelection();

		/// <summary>
		/// fieldInputLockGroups is marked NotNull and NotEmpty, so callers must pass at least one
		/// group.
		/// </summary>
		[NotNull]
		IEmitTouchSystem CreateEmitTouch([NotNull] IFieldView fieldView, [NotNull] [NotEmpty] IGroup[] fieldInputLockGroups);

		/// <summary>
		/// Takes the same non-null field view and non-empty lock group array as CreateEmitTouch.
		/// </summary>
		[NotNull]
		IEmitDragSystem CreateEmitDrag([NotNull] IFieldView fieldView, [NotNull] [NotEmpty] IGroup[] fieldInputLockGroups);

		[NotNull]
		IComboTouchActivateSystem CreateComboTouchActivate();

		/// <summary>
		/// Builds the field touch system around the field's box collider.
		/// </summary>
		[NotNull]
		ITouchFieldSystem CreateTouchField([NotNull] IBoxCollider2D fieldCollider);

		/// <summary>
		/// Needs both the field collider and the UI raycast intercepting area, and neither may be
		/// null.
		/// </summary>
		[NotNull]
		IFieldOutsideEmitSystem CreateFieldOutsideEmit(
			[NotNull] IBoxCollider2D fieldCollider,
			[NotNull] IUIRaycastInterceptingArea uiRaycastInterceptingArea);

		[NotNull]
		IEmitBoosterInputSystem CreateApplyBoosterInput();

		[NotNull]
		IUnavailableActionSystem CreateUnavailableAction();
	}
}
