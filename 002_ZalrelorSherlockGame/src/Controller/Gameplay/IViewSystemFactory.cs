/*
 * Creates the view side systems of gameplay: UI move counts, field position and background, level
 * complete and goal windows, conveyor views, element view add, update and removal, sorting,
 * follower detach, sound play and pause, and object pool preparation. Every create method returns
 * a non-null system, and the factory also serves as a destroy factory. Parameters marked NotNull
 * must be supplied. The few views and parameter objects a system needs are passed in when it is
 * created, not afterwards.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Idle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sorting;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public interface IViewSystemFactory : IDestroyFactory
	{
		[NotNull]
		IUIMoveCountUpdateSystem CreateUIUpdate([NotNull] IUIGamePanel gamePanel);

		/// <summary>
		/// isEditor defaults to false, so ordinary gameplay callers leave it unset.
		/// </summary>
		[NotNull]
		IFieldPositionSystem CreateFieldPosition([NotNull] IFieldView fieldView, bool isEditor = false);

		[NotNull]
		IFieldBackgroundViewSystem CreateFieldBackgroundView([NotNull] IFieldBackground fieldBackground);

		[NotNull]
		IBonusActivationFieldViewActiveLockSystem CreateBonusActivationFieldViewActiveLock();

		/// <summary>
		/// Needs the field view, options and game parameters, all non-null.
		/// </summary>
		[NotNull]
		IShowLevelCompletePopupSystem CreateShowLevelCompletePopup(
			[NotNull] IFieldView fieldView,
			[NotNull] IOptions options,
			[NotNull] IGameParams gameParams);

		[NotNull]
		IShowBonusActivationCompletedSystem CreateShowBonusActivationCompleted(
			[NotNull] IOptions options,
			[NotNull] IGameParams gameParams);

		[NotNull]
		ILevelCompletedChangeStateLockSystem CreateLevelCompletedChangeStateLock();

		[NotNull]
		IHideFieldViewSystem CreateHideFieldView(
			[NotNull] IFieldView fieldView);


		/// <summary>
		/// The return type is fully qualified because its namespace is not imported here.
		/// playLevelParams carries no NotNull mark, unlike the other two parameters.
		/// </summary>
		[NotNull]
		EntitySystem.StateFeature.GameState.IShowLevelGoalsWindowSystem CreateShowLevelGoalsWindow(
			[NotNull] IGameViewController gameViewController,
			[NotNull] IGameParams gameParams,
			PlayLevelParams playLevelParams);

		[NotNull]
		ISetupConveyorViewSystem CreateSetupConveyorView();
		
		[NotNull]
		IConveyorStopLockSystem CreateConveyorStopLock();

		[NotNull]
		ISortingElementViewSystem CreateSortingElementView();

		/// <summary>
		/// Takes the non-null field view that element views are added to.
		/// </summary>
		[NotNull]
		IAddGameElementViewSystem CreateAddGameElementView([NotNull] IFieldView fieldView);

		[NotNull]
		IAddViewGameEntitySystem CreateAddViewGameEntity();

		[NotNull]
		IUpdateGameElementViewSystem CreateUpdateGameElementView();

		[NotNull]
		IGenerateGameElementViewStateSystem CreateGenerateGameElementViewState();

		[NotNull]
		IRemoveViewSystem CreateRemoveView();

		[NotNull]
		IFollowerViewDetachSystem CreateFollowerViewDetach();

		[NotNull]
		IRequestUpdateGameElementViewStateSystem CreateRequestUpdateGameElementViewState();

		[NotNull]
		ISoundEffectPlaySystem CreateSoundEffectPlay();

		[NotNull]
		ISoundEffectPauseSystem CreateSoundEffectPause();

		[NotNull]
		IFieldViewActiveSystem CreateFieldViewActive();

		/// <summary>
		/// Also fully qualified, because the AnimationFeature namespace is not imported.
		/// </summary>
		[NotNull]
		EntitySystem.AnimationFeature.Collect.IComboMatchCollectDeferViewCreationSystem
			CreateComboMatchCollectDeferViewCreation();

		[NotNull]
		IGameObjectPoolPrepareSystem CreateGameObjectPoolPrepare();
	}
}
