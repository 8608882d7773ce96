/*
 * When matched entities are collected, rebuilds each affected match group from all positioned
 * Matched entities and turns groups of more than three into one combo entity. Four make a line
 * combo, five in one row or column make a rainbow combo, five in any other shape make a bomb
 * combo, and six or more make a dynamite combo. The combo is placed at the swap-marker cell when
 * that cell is available, otherwise at an available cell picked from the group. Every group member
 * then gets MatchedCombo with the combo type, which Cleanup removes again. Dictionaries and lists
 * are reused between calls and cleared after each use.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo
{
  public class MatchComboSystem : ReactiveSystemBase<GameEntity>, IMatchComboSystem
  {
    private GameContext _gameContext;
    private IEntityFactory _entityFactory;
    private IRandomGenerator _rng;

    private IGroup<GameEntity> _matched;
    private IGroup<GameEntity> _matchedComboGroup;

    /// <summary>
    /// Maps match id to the entities of that group; keys are added only for ids seen in the current
    /// trigger batch.
    /// </summary>
    private IDictionary<uint, IList<GameEntity>> _comboByIdBuffer;
    private List<GameEntity> _matchedEntitiesBuffer;
    /// <summary>
    /// Maps match id to the position of the group member carrying SwapComboMarker.
    /// </summary>
    private IDictionary<uint, Position> _swapPositionByIdBuffer;
    private IList<Position> _preferredPositionBuffer;
    /// <summary>
    /// Used only while classifying five-element groups: maps a column or row coordinate to how many
    /// members lie on it.
    /// </summary>
    private IDictionary<int, int> _elementCountByXBuffer;
    private IDictionary<int, int> _elementCountByYBuffer;

    public MatchComboSystem(
      [NotNull] IEntityFactory entityFactory,
      [NotNull] GameContext gameContext,
      [NotNull] IRandomGenerator rng) :
      base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
    {
      if (entityFactory == null)
      {
        throw new ArgumentNullException(nameof(entityFactory));
      }

      if (rng == null)
      {
        throw new ArgumentNullException(nameof(rng));
      }

      _gameContext = gameContext;
      _entityFactory = entityFactory;
      _rng = rng;

      _matched = gameContext.GetGroup(
        GameMatcher.AllOf(GameMatcher.Matched, GameMatcher.Position));
      _matchedComboGroup = gameContext.GetGroup(GameMatcher.MatchedCombo);

      _comboByIdBuffer = new Dictionary<uint, IList<GameEntity>>();
      _swapPositionByIdBuffer = new Dictionary<uint, Position>();
      _matchedEntitiesBuffer = new List<GameEntity>();
      _preferredPositionBuffer = new List<Position>();
      _elementCountByXBuffer = new Dictionary<int, int>();
      _elementCountByYBuffer = new Dictionary<int, int>();
    }

    public void Cleanup()
    {
      // Shares the entity buffer with Execute; each clears it when done, so the next caller starts
      // empty.
      var matchedComboEntities = _matchedComboGroup.GetEntities(_matchedEntitiesBuffer);
      var matchedCombosCount = matchedComboEntities.Count;
      for (int i = 0; i < matchedCombosCount; i++)
      {
        matchedComboEntities[i].RemoveMatchedCombo();
      }
      matchedComboEntities.Clear();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Matched, GameMatcher.Collected));
    }

    protected override bool Filter(GameEntity entity)
    {
      return entity.hasMatched && entity.isCollected;
    }

    protected override void Execute(List<GameEntity> entities)
    {
      // First pass: only ids of entities collected in this batch open a group, so groups not
      // collected now are left alone.
      var comboById = _comboByIdBuffer;
      var count = entities.Count;
      for (int i = 0; i < count; i++)
      {
        var entity = entities[i];
        var matchId = entity.matched.matchId;
        if (!comboById.ContainsKey(matchId))
        {
          comboById[matchId] = new List<GameEntity>();
        }
      }

      // Second pass: every positioned Matched entity with an open id joins its group, whether or
      // not it was in the batch.
      var matchedEntities = _matched.GetEntities(_matchedEntitiesBuffer);
      var swapPositionById = _swapPositionByIdBuffer;
      count = matchedEntities.Count;
      for (int i = 0; i < count; i++)
      {
        var entity = matchedEntities[i];
        var matchId = entity.matched.matchId;
        if (comboById.ContainsKey(matchId))
        {
          comboById[matchId].Add(entity);
          if (entity.isSwapComboMarker)
          {
            swapPositionById[matchId] = entity.position.value;
          }
        }
      }

      var gameContext = _gameContext;
      foreach (var pair in comboById)
      {
        var elements = pair.Value;
        var matchId = pair.Key;
        var matchedElementsCount = elements.Count;
        Position? swapPosition = null;

        // The swap cell is used only if it is still available; otherwise the group falls back to
        // computed placement.
        if (swapPositionById.ContainsKey(matchId) &&
            IsPositionAvailable(gameContext, swapPositionById[matchId]))
        {
          swapPosition = swapPositionById[matchId];
        }

        // Groups of three or fewer elements make no combo.
        if (matchedElementsCount > 3)
        {
          GameEntity comboEntity = null;
          Position? comboItemPosition;

          if (matchedElementsCount > 4)
          {
            if (matchedElementsCount > 5)
            {
              comboItemPosition = swapPosition ?? GetComboElementPosition(gameContext, elements);
              if (comboItemPosition.HasValue)
              {
                // Six or more members: dynamite goes at the swap cell or at the best member cell.
                comboEntity = _entityFactory.CreateDynamiteCombo(true);
                comboEntity.AddPosition(comboItemPosition.Value);
              }
            }
            else
            {
              // if we have combination where exactly 2 lines if 3 contain more elements - this is bomb combo
              // if there are all 5 elements of combination on a single axis - this is color (rainbow) combo
              var elementCountByX = _elementCountByXBuffer;
              var elementCountByY = _elementCountByYBuffer;

              // all line have <=3 elements
              for (int j = 0; j < matchedElementsCount; j++)
              {
                var elementPosition = elements[j].position.value;
                var posX = elementPosition.x;
                var posY = elementPosition.y;
                if (elementCountByX.ContainsKey(posX))
                {
                  elementCountByX[posX] = elementCountByX[posX] + 1;
                }
                else
                {
                  elementCountByX[posX] = 1;
                }

                if (elementCountByY.ContainsKey(posY))
                {
                  elementCountByY[posY] = elementCountByY[posY] + 1;
                }
                else
                {
                  elementCountByY[posY] = 1;
                }
              }

              // Example: five cells at x 2 and y 0 to 4 give one key in elementCountByX, so the
              // group is a single line and becomes a rainbow combo.
              if (elementCountByX.Count == 1 || elementCountByY.Count == 1)
              {
                comboItemPosition = swapPosition ?? GetComboElementPosition(gameContext, elements);

                if (comboItemPosition.HasValue)
                {
                  comboEntity = _entityFactory.CreateRainbowCombo(true);
                  comboEntity.AddPosition(comboItemPosition.Value);
                }
              }
              else
              {
                // Without a usable swap cell, the bomb goes where a line of three along x crosses
                // a line of three along y. Example: cells (0,0), (0,1), (0,2), (1,0), (2,0) count
                // 3 at x 0 and 3 at y 0, giving preferred cell (0,0).
                comboItemPosition = swapPosition;
                if (!comboItemPosition.HasValue)
                {
                  int? longCellX = null;
                  int? longCellY = null;

                  foreach (var posCount in elementCountByX)
                  {
                    if (posCount.Value == 3)
                    {
                      longCellX = posCount.Key;
                    }
                  }

                  foreach (var posCount in elementCountByY)
                  {
                    if (posCount.Value == 3)
                    {
                      longCellY = posCount.Key;
                    }
                  }

                  var preferredPositions = _preferredPositionBuffer;
                  // If no count of three exists on one axis, the preferred list stays empty and
                  // placement falls back to the nearest-to-mean search.
                  if (longCellX == null || longCellY == null)
                  {
                    ULog.Warn($"Preferred position was not found for combination {matchId}, " +
                              $"there are lines with less than 3 elements! o_O");
                  }
                  else
                  {
                    preferredPositions.Add(new Position(longCellX.Value, longCellY.Value));
                  }

                  comboItemPosition = GetComboElementPosition(gameContext, elements, preferredPositions);
                  preferredPositions.Clear();
                }

                if (comboItemPosition.HasValue)
                {
                  comboEntity = _entityFactory.CreateBombCombo(true);
                  comboEntity.AddPosition(comboItemPosition.Value);
                }
              }

              // Counts are cleared here so the next five-element group starts from zero.
              elementCountByX.Clear();
              elementCountByY.Clear();
            }
          }
          else
          {
            // find a line
            comboItemPosition = swapPosition ?? GetComboElementPosition(gameContext, elements);
            if (comboItemPosition.HasValue)
            {
              Axis2D axis;
              // Four in a line share either x or y, so comparing the first two members tells
              // which; equal x selects Horizontal.
              if (elements[0].position.value.x == elements[1].position.value.x)
              {
                axis = Axis2D.Horizontal;
              }
              else
              {
                axis = Axis2D.Vertical;
              }

              comboEntity = _entityFactory.CreateLineCombo(axis, true);
              comboEntity.AddPosition(comboItemPosition.Value);
            }
          }

          // If no available cell was found, no combo is made and the members get no MatchedCombo.
          if (comboEntity != null)
          {
            comboEntity.isUpdateViewPosition = true;
            AddComboElementCollectAnimationIntent(elements, comboEntity);
            var comboType = comboEntity.GetComboType();
            for (int i = 0; i < matchedElementsCount; i++)
            {
              elements[i].AddMatchedCombo(comboType);
            }
          }
        }
      }

      // Buffers are emptied so the next batch does not see these groups or swap cells.
      comboById.Clear();
      matchedEntities.Clear();
      swapPositionById.Clear();
    }

    /// <summary>
    /// Hands the combo the ids of all group members for its collect animation; an empty list only
    /// logs a warning.
    /// </summary>
    private void AddComboElementCollectAnimationIntent(
      IList<GameEntity> elements,
      GameEntity comboEntity)
    {
      var elementCount = elements.Count;
      var elementIds = new int[elementCount];
      for (int i = 0; i < elementCount; i++)
      {
        var element = elements[i];
        elementIds[i] = element.GetId();
      }

      if (elementCount > 0)
      {
        comboEntity.AddComboMatchCollectAnimationIntent(elementIds);
      }
      else
      {
        LogWarn("MatchCombo elements not found: " + elements.GetStringRepresentationSimple() +
                " combo: " + comboEntity,
          nameof(AddComboElementCollectAnimationIntent));
      }
    }

    /// <summary>
    /// Returns the first available preferred position, else the available member cell closest to
    /// the group mean after the small tie-breaking bias, else null when every member cell is taken.
    /// Example: four cells at x 0 to 3 give mean x 1.5 and deltas -1.5, -0.5, 0.5 and 1.5. With
    /// positive priority, 0.5 shrinks to 0.495, so x 2 comes before x 1.
    /// </summary>
    private Position? GetComboElementPosition(
      [NotNull] GameContext gameContext,
      IList<GameEntity> comboEntities,
      IList<Position> preferredPositions = null)
    {
      if (preferredPositions != null)
      {
        for (int k = 0, preferredPositionsCount = preferredPositions.Count;
             k < preferredPositionsCount;
             k++)
        {
          var prefPos = preferredPositions[k];
          if (IsPositionAvailable(gameContext, prefPos))
          {
            return prefPos;
          }
        }
      }

      var entityCount = comboEntities.Count;

      var meanX = 0f;
      var meanY = 0f;
      for (int i = 0; i < entityCount; i++)
      {
        var pos = comboEntities[i].position.value;
        meanX += pos.x;
        meanY += pos.y;
      }

      meanX = meanX / entityCount;
      meanY = meanY / entityCount;

      // Two coin flips choose which side of the mean and which axis win ties, so equally central
      // cells are picked at random.
      var positiveDeltaPriority = _rng.Next(0, 2) == 0;
      var xDeltaPriority = _rng.Next(0, 2) == 0;

      var positionsWithPriority = new List<PositionWithPriority>();
      for (int i = 0; i < entityCount; i++)
      {
        var item = comboEntities[i];
        positionsWithPriority.Add(new PositionWithPriority(item.position.value, meanX, meanY,
          positiveDeltaPriority, xDeltaPriority));
      }

      positionsWithPriority.Sort();

      for (int i = 0; i < entityCount; i++)
      {
        var itemPos = positionsWithPriority[i].pos;
        if (IsPositionAvailable(gameContext, itemPos))
        {
          return itemPos;
        }
      }

      return null;
    }

    /// <summary>
    /// The swap cell, preferred cells and member cells all go through this one check.
    /// </summary>
    private bool IsPositionAvailable([NotNull] GameContext gameContext,
      Position position)
    {
      return gameContext.IsPositionAvailable(position,
        ElementQueryParams.IgnoreCollected | ElementQueryParams.IgnoreDestroyed);
    }

    /// <summary>
    /// Sort key for a candidate cell: its distance from the group mean, with deltas shrunk slightly
    /// to break ties.
    /// </summary>
    private struct PositionWithPriority : IComparable<PositionWithPriority>
    {
      /// <summary>
      /// The sign modifier shrinks deltas on the favoured side of the mean, and the axis modifier
      /// shrinks the favoured axis. Example: deltas (1,0) and (0,1) tie until x priority makes the
      /// first 0.999, placing it first.
      /// </summary>
      private const float SIGN_PRIORITY_MODIFIER = 0.99f;
      private const float AXIS_PRIORITY_MODIFIER = 0.999f;

      private Position _pos;
      private float _inversePriority;

      public Position pos => _pos;

      public PositionWithPriority(Position pos, float priorityOriginX, float priorityOriginY,
        bool positiveDeltaPriority, bool xAxisPriority)
      {
        _pos = pos;

        var deltaX = _pos.x - priorityOriginX;
        var deltaY = _pos.y - priorityOriginY;

        if (positiveDeltaPriority)
        {
          if (deltaX > 0)
          {
            deltaX *= SIGN_PRIORITY_MODIFIER;
          }

          if (deltaY > 0)
          {
            deltaY *= SIGN_PRIORITY_MODIFIER;
          }
        }
        else
        {
          if (deltaX < 0)
          {
            deltaX *= SIGN_PRIORITY_MODIFIER;
          }

          if (deltaY < 0)
          {
            deltaY *= SIGN_PRIORITY_MODIFIER;
          }
        }

        if (xAxisPriority)
        {
          deltaX *= AXIS_PRIORITY_MODIFIER;
        }
        else
        {
          deltaY *= AXIS_PRIORITY_MODIFIER;
        }

        _inversePriority = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
      }

      public int CompareTo(PositionWithPriority other)
      {
        // Returns 1 when this key is larger, so an ascending sort lists the cell nearest the mean
        // first; equal keys compare as -1.
        return _inversePriority - other._inversePriority > 0 ? 1 : -1;
      }
    }
  }
}
