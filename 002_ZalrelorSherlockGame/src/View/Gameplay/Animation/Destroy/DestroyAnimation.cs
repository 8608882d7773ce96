/*
 * Plays a chosen clip on a game element by attaching the element to a temporary crystal animation
 * view. DoExecute spawns that view at the element's position in the field's animation container
 * and makes the element follow its Element bone. It then runs the clip as a child task that
 * completes this animation. OnComplete detaches the element and hands the crystal view back to the
 * factory with its rotation cleared.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Destroy
{
	public class DestroyAnimation : EventAnimation
	{
		private IFieldView _fieldView;
		private IObjectManager _objectManager;
		private IGameplayViewFactory _gameplayViewFactory;
		private IGameplaySoundFactory _gameplaySoundFactory;
		
		private IGameObject           _sourceView;
		private IGameObject<IGameplayAnimatedView> _applyAnimatedView;
		private AnimationId        _animationId;
		
		public DestroyAnimation([NotNull] IObjectManager objectManager,
						 [NotNull] IGameplayViewFactory gameplayViewFactory,
						 [NotNull] IGameplaySoundFactory gameplaySoundFactory
		)
		{
			if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
			if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
			if (gameplaySoundFactory == null) throw new ArgumentNullException(nameof(gameplaySoundFactory));
			
			_objectManager = objectManager;
			_gameplayViewFactory = gameplayViewFactory;
			_gameplaySoundFactory = gameplaySoundFactory;
		}
		
		public void Setup([NotNull] IFieldView fieldView, [NotNull] IGameObject sourceView,
						  AnimationId collectAnimationId = AnimationId.Destroy
		)
		{
			if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
			if (sourceView == null) throw new ArgumentNullException(nameof(sourceView));
			// None is rejected because this id is the clip that GameplayAnimatedViewAnimation
			// plays. The default is Destroy.
			if (collectAnimationId == AnimationId.None) throw new ArgumentException(nameof(collectAnimationId) + " should be specified");
			
			_fieldView = fieldView;
			_sourceView = sourceView;
			_animationId = collectAnimationId;
			
			SetupComplete();
		}
		
		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail()) return;
			
			var fromPos = _sourceView.position;
			
			var applyView = _gameplayViewFactory.GetAnimationView<IGameplayAnimatedView>(
				Zalrelor.Sherlock.Game.Model.Resources.Asset.GameplayAnimation(GameplayPrefabId.Crystal),
				_fieldView.animationContainer,
				fromPos);
			
			_applyAnimatedView = applyView;
			
			// The bone name is the enum member's name. The element moves with the crystal's
			// animation until OnComplete calls RemoveBoneFollower.
			_sourceView.FollowBone(applyView, GameplayAnimationBoneId.Element.ToString());
			
			// Runs the clip on the crystal view in the elements sorting layer. Its completion
			// completes this animation.
			var applyAnimation = new GameplayAnimatedViewAnimation(applyView, applyView.component, _objectManager,
				_gameplaySoundFactory, _gameplayViewFactory, _animationId,
		   -1, "Gameplay - MainLayer - Elements", 0, true);
	   
			ExecuteChildTaskAndComplete(applyAnimation);
		}
		
		protected override void OnComplete()
		{
			base.OnComplete();
		
			// Detaching needs the object manager, which DoManagedDispose clears. When it is null,
			// this step is skipped.
			var objectManager = _objectManager;
			if (objectManager != null) _sourceView.RemoveBoneFollower(objectManager);
		
			var sourceView = _applyAnimatedView;
			// The rotation is zeroed before the view returns to the factory.
			sourceView.rotation = Vector3.zero;
			_gameplayViewFactory.ReleaseAnimationView(sourceView);
			_applyAnimatedView = null;
		}
		
		protected override void DoInterrupt()
		{
		}
		
		protected override void DoManagedDispose()
		{
			_fieldView = null;
			_sourceView = null;
			_objectManager = null;
			_applyAnimatedView = null;
			_gameplayViewFactory = null;
			_gameplaySoundFactory = null;
			_animationId = AnimationId.None;
		}
	}
}
