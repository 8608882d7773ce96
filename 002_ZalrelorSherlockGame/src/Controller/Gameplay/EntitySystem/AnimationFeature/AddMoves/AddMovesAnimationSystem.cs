/*
 * Queues add-moves animations whenever a state entity gains an AddMoves component and is not
 * destroyed. For each such entity, the animation factory builds a moves animation chosen by the
 * source of the moves; booster and bonus sources also return a preliminary animation through an
 * out parameter. The accumulative bonus source also attaches a bonus animation to the state
 * context's accumulate-activation entity. All animations go into the animation context under
 * AnimationId.AddMoves.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AddMoves {
	public class AddMovesAnimationSystem : ReactiveSystemBase<StateEntity>, IAddMovesAnimationSystem {
		readonly IUIGamePanel    _gamePanel;
		readonly GameContext     _gameContext;
		readonly StateContext     _stateContext;
		readonly AnimationContext _animationContext;

		readonly IGameplayAnimationFactory _animationFactory;

		public AddMovesAnimationSystem(
				[NotNull] IGameplayAnimationFactory animationFactory, [NotNull] IUIGamePanel gamePanel,
				[NotNull] GameContext gameContext,
				[NotNull] StateContext stateContext, [NotNull] AnimationContext animationContext) : base(
				stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
			if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
			if (gamePanel == null) throw new ArgumentNullException(nameof(gamePanel));
			if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
			if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));

			_gamePanel = gamePanel;
			_gameContext = gameContext;
			_stateContext = stateContext;
			_animationFactory     = animationFactory;
			_animationContext     = animationContext;
		}

		/// <summary>
		/// Collects entities when AddMoves is added and Destroyed is absent.
		/// </summary>
		protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
			return context.CreateCollector(StateMatcher.AllOf(StateMatcher.AddMoves).NoneOf(StateMatcher.Destroyed));
		}

		/// <summary>
		/// Rechecks the trigger condition at execution time, because an entity may have been
		/// destroyed or lost AddMoves after it was collected.
		/// </summary>
		protected override bool Filter(StateEntity entity) {
			return entity.hasAddMoves && !entity.isDestroyed;
		}

		protected override void Execute(List<StateEntity> entities) {
			var stateContext      = _stateContext;
			var gameContext       = _gameContext;
			var animationContext  = _animationContext;
			var animationFactory  = _animationFactory;

			for (int i = 0, n = entities.Count; i < n; i++) {
				var entity           = entities[i];
				var addMovesComponent = entity.addMoves;
				var type             = addMovesComponent.source;

				IAnimation movesAnimation = null,
								preAnimation = null;

				switch (type) {
					case AddMovesSource.PassiveBooster:
						movesAnimation = animationFactory.CreateBoosterMovesActivation(out preAnimation);
						break;
					case AddMovesSource.AccumulativeBonus:
						movesAnimation = animationFactory.CreateAccumulativeBonusMovesActivation(out preAnimation);

						var bonusAnimation = animationFactory.CreateAccumulateBonusActivation();
						StateEntity bEntity;
						// Reuses the existing accumulate-activation entity if the context has one,
						// and otherwise creates and flags a new one, so the bonus animation is
						// always bound to that entity's id.
						if (stateContext.isAccumulateActivation) {
							bEntity = stateContext.accumulateActivationEntity;
						} else {
							bEntity = stateContext.CreateEntity();
							bEntity.isAccumulateActivation = true;
						}
						animationContext.CreateStateAnimation(
							AnimationId.AddMoves, bonusAnimation, bEntity.GetId());
						break;
					case AddMovesSource.KitOfMoves:
						// The counter animates from the current available moves to that value plus
						// the added count, for example 5 available and 3 added gives 5 to 8.
						var movesCount = stateContext.GetAvailableMovesCount(gameContext);
						var newMoves   = movesCount + addMovesComponent.count;
						movesAnimation = animationFactory.CreateAddMovesAnimation(_gamePanel, movesCount, newMoves);
						break;
					default:
						// An unhandled source leaves movesAnimation null, so nothing is queued for
						// that entity.
						LogError("Not processed type of source of added moves. Type: " + type);
						break;
				}

				if (movesAnimation != null) {
					int id = entity.GetId();
					// With a preliminary animation, the preliminary one takes the entity's id and
					// the moves animation is created without an id; otherwise the moves animation
					// takes the id.
					if (preAnimation != null) {
						animationContext.CreateStateAnimation(
							AnimationId.AddMoves, preAnimation, id);
						animationContext.CreateStateAnimation(AnimationId.AddMoves, movesAnimation);
					} else {
						animationContext.CreateStateAnimation(
							AnimationId.AddMoves, movesAnimation, id);
					}
				}
			}
		}
	}
}
