/*
 * Reacts to element entities that gain a bonus-move activation intent and a position while not
 * destroyed. For each, it queues two game animations under the element's id: a plain delay and a
 * comet flight. Comets handled in one Execute are staggered, so each leaves later than the one
 * before. Each flight follows a two-point Bezier path from the panel's emit point to the cell's
 * view position, bowed to a random side. The easing and the start point are read once per batch,
 * and the target point once per element.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate
{
    /// <summary>
    /// Sends a comet from the moves counter to each element picked for a leftover move. The move is
    /// spent when its comet sets off (BonusMoveSpendDelay) and the combo is built once it has
    /// arrived (BonusMoveActivation); both animations lock the element until then.
    /// </summary>
    public class BonusMovesAnimationSystem : ReactiveSystemBase<GameEntity>, IBonusMovesAnimationSystem
    {
        /// <summary>
        /// Time between the starts of two comets sent in the same frame.
        /// </summary>
        private const float FLY_INTERVAL_SECONDS = 0.15f;

        /// <summary>
        /// Largest sideways bend of a comet's path, as a share of its length.
        /// </summary>
        private const float MAX_BEND = 0.3f;

        private readonly IGameplayAnimationFactory _animationFactory;
        private readonly IFieldView _fieldView;
        private readonly IUIGamePanel _gamePanel;
        private readonly AnimationContext _animationContext;
        private readonly IGameTemplateProvider _templateProvider;
        private readonly object _uiAnimationContainer;
        private readonly IRandomGenerator _randomGenerator;

        public BonusMovesAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IFieldView fieldView, [NotNull] IUIGamePanel gamePanel, [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext, [NotNull] AnimationContext animationContext,
            [NotNull] IGameTemplateProvider templateProvider, [NotNull] object uiAnimationContainer,
            [NotNull] IRandomGenerator randomGenerator) :
            base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _fieldView = fieldView ?? throw new ArgumentNullException(nameof(fieldView));
            _gamePanel = gamePanel ?? throw new ArgumentNullException(nameof(gamePanel));
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
            _templateProvider = templateProvider ?? throw new ArgumentNullException(nameof(templateProvider));
            _uiAnimationContainer = uiAnimationContainer ?? throw new ArgumentNullException(nameof(uiAnimationContainer));
            _randomGenerator = randomGenerator ?? throw new ArgumentNullException(nameof(randomGenerator));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Destroyed entities are excluded both here and in Filter, because a collected entity
            // may be destroyed before Execute runs.
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.BonusMoveActivationIntent, GameMatcher.Position)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isBonusMoveActivationIntent && entity.hasPosition && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var animationFactory = _animationFactory;
            var animationContext = _animationContext;
            var from = _gamePanel.GetBonusMovesActivationEmitPosition();
            var easing = _templateProvider.GetBonusMoveEasing();
            // The stagger starts at zero in every Execute, so the first comet of each batch leaves
            // at once and no delay carries over between frames.
            var delay = 0f;

            for (int i = 0, c = entities.Count; i < c; i++)
            {
                var entity = entities[i];
                var to = _fieldView.FieldPointToView(entity.position.value);
                // The factory gets the comet's index and current delay, and reports through
                // deltaDelay any extra time this comet needs before the next one.
                var fly = animationFactory.CreateBonusMoveFly(CreatePath(from, to), easing, _uiAnimationContainer,
                    _gamePanel, animationContext, delay, i, out var deltaDelay);

                // Both animations carry the element's id, so they are tied to this element, and
                // the spend delay lasts exactly as long as the comet waits to start.
                var id = entity.GetId();
                animationContext.CreateGameAnimation(AnimationId.BonusMoveSpendDelay,
                    animationFactory.CreateDelay(delay), id);
                animationContext.CreateGameAnimation(AnimationId.BonusMoveActivation, fly, id);

                // With deltaDelay of zero, three comets start at 0, 0.15 and 0.30 seconds.
                delay += FLY_INTERVAL_SECONDS + deltaDelay;
            }
        }

        /// <summary>
        /// A path from the counter to the cell, bent to a random side by up to MAX_BEND of its
        /// length.
        /// </summary>
        private IBezierCurve CreatePath(Vector3 from, Vector3 to)
        {
            var delta = to - from;
            // The vector (-delta.y, delta.x) is delta turned a quarter turn, so the bend is
            // sideways to the path. A random integer from Next(-100, 101) divided by 100 picks the
            // side and its size. Example: delta (300, 0) with 50 gives (0, 300) * 0.15 = (0, 45).
            var bend = new Vector3(-delta.y, delta.x) * (MAX_BEND * _randomGenerator.Next(-100, 101) / 100f);
            // For that example the control offset is (100, 0) + (0, 45) = (100, 45).
            var control = delta / 3 + bend;

            return new BezierCurve(new List<BezierPoint>
            {
                new BezierPoint
                {
                    // Broken handles let each point's two controls be placed independently. From
                    // (0,0) to (300,0), the start's outgoing control is (100,45) and the end's
                    // incoming control is (200,45). Both lie on the bend side, so the curve bows
                    // that way.
                    handleStyle = HandleType.Broken, position = from, leftControl = from - control,
                    rightControl = from + control
                },
                new BezierPoint
                {
                    handleStyle = HandleType.Broken, position = to, leftControl = to - delta / 3 + bend,
                    rightControl = to + delta / 3 - bend
                }
            });
        }
    }
}
