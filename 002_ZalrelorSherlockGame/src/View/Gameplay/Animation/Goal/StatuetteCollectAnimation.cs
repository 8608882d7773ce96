/*
 * Builds the collect animation for a statuette goal element, whose size and facing pick the
 * destroy clip. CreateGoalCollectAnimation straightens horizontal statuettes. It then fills one
 * sequence animation with a destroy clip on the element, followed by a tween that flies the
 * element to the goal panel's target while it scales up and then down. Travel time and final scale
 * are fixed when the sequence is built, from the element's position at that moment and from its
 * size.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Support.Enum;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Goal
{
	public class StatuetteCollectAnimation : BaseGoalElementCollectAnimation
	{
		private const float STATUETTE_MAX_SCALE        = 1.97f;
		private const float STATUETTE_FINAL_SCALE      = 0.4f;
		private const float STATUETTE_TRAVEL_TIME_SECONDS = 1f;
		
		private IGameplayViewFactory _gameplayViewFactory;
		
		private Vector2Int _size;
		
		private Direction2D _direction = Direction2D.None;
		
		public StatuetteCollectAnimation([NotNull] IObjectManager objectManager,
		                                 [NotNull] IGameplayAnimationFactory animationFactory,
		                                 [NotNull] IGameplaySoundFactory gameplaySoundFactory,
		                                 [NotNull] IGameplayViewFactory gameplayViewFactory
		)
			: base(objectManager, animationFactory,
			       gameplaySoundFactory)
		{
			_gameplayViewFactory = gameplayViewFactory ?? throw new System.ArgumentNullException(nameof(gameplayViewFactory));
		}

		/// <summary>
		/// Size and direction are stored here; the containers and views go to the base class
		/// through SetupComplete.
		/// </summary>
		public void Setup([NotNull] IGameObject uiAnimationContainer,
		                  [NotNull] IUIGoalRenderer goalView, [NotNull] IGameObject elementView,
		                  Vector2Int size, Direction2D direction)
		{
			_size = size;
			_direction = direction;
			
			SetupComplete(uiAnimationContainer, goalView, elementView);
		}
		
		protected override void DoManagedDispose()
		{
			_gameplayViewFactory = null;
			
			_size = default;
			_direction = Direction2D.None;
		}
		
		protected override void DoInterrupt()
		{
		}
		
		protected override IAnimation CreateGoalCollectAnimation()
		{
			var sequenceAnimation = _animationFactory.CreateSequenceAnimation();
			var view = _elementView.GetGameObject().transform;
			
			RotateIfHorizontally(view);
			// The destroy clip and the flight tween are added in this order to the sequence
			// animation.
			AddDestroyAnimation(sequenceAnimation); 
			AddTweenAnimation(sequenceAnimation, view);

			return sequenceAnimation;
		}
		
		private void AddDestroyAnimation([NotNull] ICompositeAnimation sequenceAnimation)
		{
			var animatedView = _elementView.GetGameObject().GetComponent<IGameplayAnimatedView>();
			var destroyAnimationName = GetAnimationName(_size, _direction);

			// Plays AnimationId.Destroy under the size- and direction-specific name, in the
			// substrate elements sorting layer.
			var destroyAnimation = new GameplayAnimatedViewAnimation(_elementView,
			                                                         animatedView, _objectManager,
			                                                         _gameplaySoundFactory,
			                                                         _gameplayViewFactory,
			                                                         AnimationId.Destroy,
			                                                         destroyAnimationName,
			                                                         "Gameplay - Substrate - Elements", 
			                                                         0,
			                                                         true);
			sequenceAnimation.Add(destroyAnimation);
		}

		private void AddTweenAnimation([NotNull] ICompositeAnimation sequenceAnimation, [NotNull] Transform view)
		{
			var target = _goalView.updateAnimationTarget;
			
			var transitionTime = STATUETTE_TRAVEL_TIME_SECONDS;
			
			// Travel time modifier - the farther away from the target, the bigger it is.
			var distanceModifier = (view.position - target).magnitude / 15f;
			
			const float constTravelTimeMultiplier = 0.75f;
			const float variableTravelTimeMultiplier = 0.25f;
			
			// Three quarters of the time is fixed and one quarter scales with distance / 15: a
			// distance of 0 gives 0.75 s, 15 gives 1 s and 30 gives 1.25 s.
			transitionTime = transitionTime * constTravelTimeMultiplier
			               + transitionTime * variableTravelTimeMultiplier * distanceModifier;

			// The smaller side divides the final scale, so a 2x3 statuette ends at 0.4 / 2 = 0.2.
			var finalScale = STATUETTE_FINAL_SCALE / Math.Min(_size.x, _size.y);
			
			var maxScale = STATUETTE_MAX_SCALE;
			
			var tween = CreateSequence();
			
			// The move spans the whole time. Growth takes the first third and the shrink takes the
			// second half, so with 1.2 s the scale rises until 0.4 s, holds until 0.6 s and
			// shrinks until 1.2 s.
			tween.InsertMove(view, 0f, target, transitionTime);
			tween.InsertScale(view, 0f, maxScale, transitionTime / 3);
			tween.InsertScale(view, transitionTime / 2, finalScale, transitionTime / 2);
			sequenceAnimation.Add(_animationFactory.CreateTweenAnimation(tween));
		}
		
		private void RotateIfHorizontally([NotNull] Transform view)
		{
			// Left and right statuettes are set to identity rotation, matching the
			// direction-suffixed clip names from GetAnimationName.
			if (_direction == Direction2D.Left || _direction == Direction2D.Right)
				view.rotation = Quaternion.identity;
		}
		
		[NotNull]
		private string GetAnimationName(Vector2Int size, Direction2D direction)
		{
			// The name stays Destroy unless both sizes are positive and a direction is set. Then
			// Left or Right adds its name and the size suffix follows: (3, 2) with Left gives
			// DestroyLeft_2x3, while (2, 3) with another direction gives Destroy_2x3.
			var name = AnimationId.Destroy.ToString();
			if (size.x > 0 && size.y > 0 && direction != Direction2D.None)
			{
				if (direction == Direction2D.Left || direction == Direction2D.Right)
					name += direction;
				
				name += "_" + GetVariationBySize(size);
			}
			return name;
		}
		
		[NotNull]
		private string GetVariationBySize(Vector2Int size)
		{
			// The smaller side comes first, so (3, 2) and (2, 3) both give 2x3.
			return Math.Min(size.x, size.y) + "x" + Math.Max(size.x, size.y);
		}
	}
}
