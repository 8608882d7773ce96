/*
 * Pairs state entities that request a default target with random crystal elements on the field.
 * Each Execute gathers the waiting sources and the eligible field elements, dropping covered ones
 * through FilterCoveredElements. Each source then gets a random element, excluding elements of the
 * source's own color when it has one. Source and target get Target components holding each other's
 * id, and the source loses its SelectTarget request. A source left without a target keeps the
 * request for the next Execute.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target
{
    /// <summary>
    /// Система, устанавливающая цель.
    /// Если у источника задан цвет, цель выбирается среди элементов другого цвета.
    /// </summary>
    public class DefaultSelectTargetSystem : SystemBase, ISelectTargetSystem
    {
        private GameContext _gameContext;

        private IRandomGenerator _randomGenerator;

        /// <summary>
        /// Reusable lists, refilled and cleared during Execute so that no new list is needed on
        /// each call. _targetSubBuffer holds the color-filtered candidates.
        /// </summary>
        private List<StateEntity> _sourceBuffer;
        private List<GameEntity> _targetBuffer;
        private List<GameEntity> _targetSubBuffer;

        private Entitas.IGroup<GameEntity> _targetGroup;
        private Entitas.IGroup<StateEntity> _sourceGroup;

        public DefaultSelectTargetSystem([NotNull] StateContext stateContext,
                                         [NotNull] GameContext gameContext,
                                         [NotNull] IRandomGenerator randomGenerator)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }

            if (randomGenerator == null)
                throw new ArgumentNullException(nameof(randomGenerator));

            _gameContext = gameContext;
            _randomGenerator = randomGenerator;

            _targetBuffer = new List<GameEntity>();
            _sourceBuffer = new List<StateEntity>();
            _targetSubBuffer = new List<GameEntity>();

            // Candidates are colored, positioned crystal field elements that are not goals and are
            // not target-locked, collected, animating or destroyed.
            _targetGroup = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Crystal, GameMatcher.FieldElement, GameMatcher.Position, GameMatcher.Color)
                                                           .NoneOf(GameMatcher.GoalElement, GameMatcher.TargetLocked, GameMatcher.Collected, GameMatcher.AnimationLocked, GameMatcher.Destroyed));
            // Sources that already have a Target, or are locked or destroyed, are excluded.
            // SelectTargetMatcher further limits the group to the default selection type.
            var sourceMatcher = StateMatcher.AllOf(StateMatcher.SelectTarget)
                                            .NoneOf(StateMatcher.SelectTargetLocked, StateMatcher.Target, StateMatcher.Destroyed);

            _sourceGroup = stateContext.GetGroup(new SelectTargetMatcher(sourceMatcher, SelectTargetType.Default));
        }

        public void Execute()
        {
            if (_sourceGroup.count > 0)
            {
                var gameContext = _gameContext;

                var sources = _sourceGroup.GetEntities(_sourceBuffer);
                int sourceCount = sources.Count;

                var targetElements = gameContext.FilterCoveredElements(_targetGroup.GetEntities(_targetBuffer));
                int targetCount = targetElements.Count;

                var randomGenerator = _randomGenerator;

                // Caps the number of sources tried at the number of candidates. With 5 sources and
                // 3 elements, only the first 3 sources are tried and the other 2 wait for a later
                // Execute.
                if (sourceCount > targetCount)
                    sourceCount = targetCount;

                for (int i = 0; i < sourceCount; i++)
                {
                    var source = sources[i];
                    var targets = targetElements;

                    // A source without a Color, or with ElementColor.None, may take any candidate.
                    var sourceColor = source.hasColor ? source.color.value : ElementColor.None;
                    if (sourceColor != ElementColor.None)
                    {
                        targets = FilterByColor(targetElements, sourceColor);
                    }

                    // If every remaining candidate has the source's color, this source gets
                    // nothing now and keeps its SelectTarget request.
                    if (targets.Count > 0)
                    {
                        var target = randomGenerator.RemoveRandom(targets);
                        // The pick is taken from targets. When targets is the color sub-buffer,
                        // the pick is also removed from targetElements so later sources in the
                        // same pass cannot choose the same element.
                        if (!ReferenceEquals(targets, targetElements))
                            targetElements.Remove(target);

                        source.AddTarget(target.GetId());
                        target.AddTarget(source.GetId());

                        // Removing SelectTarget, together with the new Target, takes the source
                        // out of the source group so it is not served again.
                        source.RemoveSelectTarget();
                    }
                }

                _sourceBuffer.Clear();
                _targetBuffer.Clear();
                _targetSubBuffer.Clear();
            }
        }

        private List<GameEntity> FilterByColor(List<GameEntity> entities, ElementColor elementColor)
        {
            // The returned list is the shared sub-buffer, so its contents are valid only until the
            // next FilterByColor call.
            var list = _targetSubBuffer;
            list.Clear();

            for (int i = entities.Count, j = 0; j < i; j++)
            {
                var element = entities[j];

                // Elements of the source's color are left out, as are elements without a Color.
                if (element.hasColor && element.color.value != elementColor)
                    list.Add(element);
            }

            return list;
        }
    }
}
