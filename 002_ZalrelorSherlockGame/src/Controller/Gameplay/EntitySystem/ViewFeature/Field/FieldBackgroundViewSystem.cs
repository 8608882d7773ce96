/*
 * Builds the data for the field background from the field elements marked as space, using a
 * height-by-width grid to find a top-left corner. The space positions are marked in the grid, the
 * corner is taken as the first row and column holding a non-space cell, and the result goes to the
 * background view through SetData. Initialize creates the group of positioned field elements and
 * runs the update once, so it must run before Execute. Execute rebuilds the data whenever a state
 * entity gains FieldStructureChanged.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field
{
  using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

  public class FieldBackgroundViewSystem :
    ReactiveSystemBase<StateEntity>, IFieldBackgroundViewSystem
  {
    [NotNull]
    private readonly GameContext _gameContext;

    [NotNull]
    private readonly IFieldBackground _fieldBackground;

    private IGroup<GameEntity> _fieldElements;
    /// <summary>
    /// Both lists are kept between updates. The same position list instance is passed to SetData
    /// every time and is cleared at the start of the next update.
    /// </summary>
    private List<GameEntity> _entitiesBuffer;
    private List<Position> _positionBuffer;

    public FieldBackgroundViewSystem(
      [NotNull] IFieldBackground fieldBackground,
      [NotNull] StateContext stateContext,
      [NotNull] GameContext gameContext)
      : base((stateContext ?? throw new ArgumentNullException(nameof(stateContext))))
    {
      if (fieldBackground == null)
        throw new ArgumentNullException(nameof(fieldBackground));
      if (gameContext == null)
        throw new ArgumentNullException(nameof(gameContext));

      _gameContext = gameContext;
      _fieldBackground = fieldBackground;
      _entitiesBuffer = new List<GameEntity>();
      _positionBuffer = new List<Position>();
    }

    public void Initialize()
    {
      _fieldElements = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.FieldElement, GameMatcher.Position));
      UpdateFieldBg();
    }

    protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) =>
      context.CreateCollector(StateMatcher.FieldStructureChanged);

    /// <summary>
    /// Any collected entity triggers a full rebuild, and the batch itself is never read.
    /// </summary>
    protected override bool Filter(StateEntity entity) =>
      true;

    protected override void Execute(List<StateEntity> entities)
    {
      UpdateFieldBg();
    }

    private void UpdateFieldBg()
    {
      var fieldBg = _fieldBackground;

      var entities = _fieldElements.GetEntities(_entitiesBuffer);
      var entityCount = entities.Count;

      var spaceList = _positionBuffer;
      spaceList.Clear();

      var gameContext = _gameContext;
      var fc = gameContext.field;
      var fieldWidth = fc.width;
      var fieldHeight = fc.height;
      var fieldWidth1 = fieldWidth - 1;
      var fieldHeight1 = fieldHeight - 1;

      // Indexed [y, x]: 1 marks a space cell and 0 marks anything else. A position outside width
      // by height throws IndexOutOfRangeException.
      var fieldInfo = new int[fieldHeight, fieldWidth];

      for (int i = 0; i < entityCount; i++)
      {
        var e = entities[i];
        var pos = e.position.value;

        if (e.isSpace)
        {
          spaceList.Add(pos);
          fieldInfo[pos.y, pos.x] = 1; // space element
        }
      }

      // Ищем минимальные координаты пространства

      var minX = 0;
      var minY = 0;
      var maxX = fieldWidth1;
      var maxY = fieldHeight1;

      // Минимальные Y
      var isFound = false;

      // minY is assigned before the loop increments, so it keeps the first row that has a
      // non-space cell, or the last row if every cell is space. Example: on a 3x3 field whose row
      // 0 is all space, minY = 1.
      for (int y = minY; y <= fieldHeight1 && !isFound; y++)
      {
        for (int x = minX; x <= fieldWidth1 && !isFound; x++)
        {
          isFound = fieldInfo[y, x] != 1;
        }

        minY = y;
      }

      // Минимальные X
      isFound = false;

      // Only rows from minY down are scanned. Continuing the example, if (0,1) and (0,2) are space
      // but (1,1) is not, minX = 1.
      for (int x = minX; x <= fieldWidth1 && !isFound; x++)
      {
        for (int y = minY; y <= fieldHeight1 && !isFound; y++)
        {
          isFound = fieldInfo[y, x] != 1;
        }

        minX = x;
      }

      // With a width or height of zero the loops never run and maxX or maxY is -1, so the fallback
      // below is used.
      if (minX >= 0 && minY >= 0 && maxX >= minX && maxY >= minY)
      {
        fieldBg.SetData(
          new Position(minX, minY),
          new Position(maxX, maxY),
          spaceList
        );
      }
      else
      {
        LogWarn("Invalid field size: " + minX + ", " + minY + ", " + maxX + ", " + maxY);

        spaceList.Clear();

        fieldBg.SetData(
          new Position(-1, -1),
          new Position(0, 0),
          spaceList
        );
      }
    }
  }
}
