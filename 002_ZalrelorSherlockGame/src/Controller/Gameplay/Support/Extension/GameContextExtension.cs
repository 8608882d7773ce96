/*
 * Answers position-based questions about the game field and converts the field to and from
 * LevelData for saving and loading. Most lookups fetch every entity at a cell with
 * GetEntitiesWithPosition and return the first one whose layer and flags match. They usually skip
 * field elements that are destroyed or collected, and they return null for a null context.
 * GetLevelData reads entities, goals and moves into plain data, using a static cache of component
 * indices that is built on its first call. SetLevelData resizes the field and then rebuilds each
 * element through an IEntityFactory, throwing on any element whose required components are missing
 * or out of range.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Support.DataStructure;
using UnityEngine.Assertions;
using Range = Zalrelor.Sherlock.Support.DataStructure.Range;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension {
  public static class GameContextExtension {
    /// <summary>
    /// Indices into the context's component types for every type assignable to
    /// ElementDataComponent. The field is null until the first GetLevelData call fills it from that
    /// call's context, and every later call reuses it.
    /// </summary>
    private static int[] _elementDataComponentIndices;
    
    /// <summary>
    /// Возвращает элемент на главном слое в указанной позиции.
    /// </summary>
    public static GameEntity GetMainLayerElementAtPos(this GameContext context, Position pos) {
      // A null context gives null instead of an exception. When several matching entities share
      // the cell, the result is whichever the position index enumerates first.
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // Destroyed and collected elements are skipped here, which is the only difference from
          // GetAnyMainLayerElementAtPos.
          if (element.isMainLayer && IsActiveFieldElement(element)) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает элемент на главном слое в указанной позиции.
    /// </summary>
    public static GameEntity GetAnyMainLayerElementAtPos(
        this GameContext context, Position pos) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // No destroyed or collected check is made, so an element that is being removed but still
          // holds its position is returned.
          if (element.isMainLayer && element.isFieldElement) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает элемент на структурном слое в указанной позиции.
    /// </summary>
    public static GameEntity GetFieldStructureLayerElementAtPos(
        this GameContext context, Position pos, Func<GameEntity, bool> additionalChecks = null) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          if (element.isFieldStructureLayer && IsActiveFieldElement(element)) {
            // A null predicate makes the expression null, and null != false is true, so with no
            // predicate every candidate is accepted. A predicate that returns false moves the
            // search on to the next entity at the cell.
            if (additionalChecks?.Invoke(element) != false) {
              return element;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает сущность элемента пространства в заданной позиции.
    /// </summary>
    [CanBeNull]
    public static GameEntity GetSpaceElementAtPos(
        [CanBeNull] this GameContext context, Position pos) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // Space cells are structure-layer entities, so both flags are required. Unlike
          // IsSpaceInPosition, a destroyed or collected space entity is ignored here.
          if (element.isFieldStructureLayer
              && element.isSpace
              && IsActiveFieldElement(element)) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Проверяет наличие барьера в указанной позиции с определенной осью блокировки.
    /// </summary>
    public static bool HasBarrierAt(this GameContext context, Position pos, Axis2D blockAxis) {
      // There is no null guard on context here, unlike the neighbouring lookups. Every entity at
      // the cell is considered, including destroyed ones and ones that are not field elements. The
      // block axis must equal the requested one exactly.
      var entities = context.GetEntitiesWithPosition(pos);
      foreach (var entity in entities) {
        if (entity.hasBarrier && entity.barrier.blockAxis == blockAxis) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Возвращает сущность конвейерной ленты в заданной позиции.
    /// </summary>
    [CanBeNull]
    public static GameEntity GetConveyorAt(
        [CanBeNull] this GameContext context, Position pos) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // The three conveyor lookups differ only in the marker they test: the Conveyor
          // component, the ConveyorCell component, or the isConveyorPlate flag.
          if (element.isFieldStructureLayer
              && element.hasConveyor
              && IsActiveFieldElement(element)) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает сущность ячейки конвейерной ленты в заданной позиции.
    /// </summary>
    [CanBeNull]
    public static GameEntity GetConveyorElementAt(
        [CanBeNull] this GameContext context, Position pos) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          if (element.isFieldStructureLayer
              && element.hasConveyorCell
              && IsActiveFieldElement(element)) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает сущность тарелки конвейерной ленты в заданной позиции.
    /// </summary>
    [CanBeNull]
    public static GameEntity GetConveyorPlateAt(
        [CanBeNull] this GameContext context, Position pos) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          if (element.isFieldStructureLayer
              && element.isConveyorPlate
              && IsActiveFieldElement(element)) {
            return element;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает элемент подложки: по умолчанию - любой, также можно выбрать с помощью функции.
    /// </summary>
    public static GameEntity GetSubstrateElementAtPos(this GameContext context, Position pos,
        Func<GameEntity, bool> additionalChecks = null) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // Substrate membership is a component (hasSubstrateLayer), not a flag, so this test
          // differs from the flag-based layer tests used for the main and structure layers.
          if (element.hasSubstrateLayer && IsActiveFieldElement(element)) {
            if (additionalChecks?.Invoke(element) != false) {
              return element;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает элемент структуры покрытия в указанной позиции.
    /// </summary>
    public static GameEntity GetCoverElementAtPos(
        this GameContext context, Position pos, Func<GameEntity, bool> additionalChecks = null) {
      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          // The cover found here is what IsInteractable and IsUncoveredElement use to decide
          // whether the element underneath can be reached.
          if (element.hasCoverLayer && IsActiveFieldElement(element)) {
            if (additionalChecks?.Invoke(element) != false) {
              return element;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Возвращает список с элементами подложки в указанной позиции.
    /// </summary>
    public static IList<GameEntity> GetSubstrateElementsAtPos(this GameContext context, Position pos,
        IList<GameEntity> buffer = null) {
      // A caller can pass a reused list to avoid allocating. Matches are appended and the list is
      // not cleared first, so any earlier contents stay ahead of them. With a null context the
      // buffer comes back unchanged.
      buffer ??= new List<GameEntity>();

      if (context != null) {
        var elements = context.GetEntitiesWithPosition(pos);
        foreach (var element in elements) {
          if (element.hasSubstrateLayer && IsActiveFieldElement(element)) {
            buffer.Add(element);
          }
        }
      }

      return buffer;
    }

    /// <summary>
    /// Проверка доступности позиции засчет отсутствия элементов, кроме элементов кондейров
    /// </summary>
    public static bool IsPositionAvailable([NotNull] this GameContext gameContext, 
        Position position, ElementQueryParams elementQueryParams = ElementQueryParams.None) {
      // The method returns early with false for any space, or for any main-layer field element
      // that the flags do not excuse. Otherwise the result depends only on the conveyor markers
      // collected in the loop.
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      var elements = gameContext.GetEntitiesWithPosition(position);
      var containsStaticElement = false;
      var containsTransitionalElement = false;
      
      foreach (var element in elements) {
        if (element.isSpace) {
          return false;
        }

        if (element.isFieldElement && element.isMainLayer) {
          // не брать во внимание собранные и удалённые элементы если отмечено
          if ((elementQueryParams.HasFlag(ElementQueryParams.IgnoreCollected) && element.isCollected)
              || (elementQueryParams.HasFlag(ElementQueryParams.IgnoreDestroyed) && element.isDestroyed)) {
            continue;
          } 
          
          return false;
        }

        // A conveyor cell alone makes the cell unavailable, but adding a plate makes it available
        // again. Cell only gives false, cell plus plate gives true, and no cell gives true.
        if (element.isConveyorPlate) {
          containsStaticElement = true;
        }

        if (element.hasConveyorCell) {
          containsTransitionalElement = true;
        }
      }

      // для конвейера: блок доступен если в позиции всё-таки есть тарелка конвейера
      return !containsTransitionalElement || containsStaticElement;
    }

    /// <summary>
    /// Выбираемый элемент: видимый, незаблокированный, не подложка
    /// </summary>
    public static bool IsSelectableElement(
        [NotNull] this GameContext gameContext, [CanBeNull] GameEntity entity) {
      // Selectability needs the isSelectable flag plus the shared visibility and cover test in
      // IsInteractable. A null entity gives false.
      return entity != null && gameContext.IsInteractable(entity) && entity.isSelectable;
    }

    /// <summary>
    /// Взаимодействующий (свапается с другим) элемент: видимый, незаблокированный, не подложка
    /// </summary>
    public static bool IsSwappableElement(
        [NotNull] this GameContext gameContext, [CanBeNull] GameEntity entity) {
      return entity != null && gameContext.IsInteractable(entity) && entity.isSwappable;
    }

    /// <summary>
    /// The entity must have a position and be neither collected nor destroyed. An active cover at
    /// its cell blocks it unless that cover has isPermitSelection. Because GetCoverElementAtPos
    /// skips destroyed and collected covers, a cover that is being removed no longer blocks.
    /// </summary>
    private static bool IsInteractable(this GameContext context, GameEntity entity) {
      if (entity.hasPosition && !entity.isCollected && !entity.isDestroyed) {
        var coverEntity = context.GetCoverElementAtPos(entity.position.value);
        if (coverEntity == null || coverEntity.isPermitSelection) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Фильтрует список игровых сущностей, удаляя элементы, покрытые другими элементами.
    /// Возвращает элементы, которые доступны для взаимодействия.
    /// </summary>
    public static List<GameEntity> FilterCoveredElements(
        [NotNull] this GameContext gameContext,
        [NotNull] List<GameEntity> entities) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }
      if (entities == null) {
        throw new ArgumentNullException(nameof(entities));
      }

      // The loop walks backwards so that RemoveAt does not shift entries that have not been
      // checked yet. The list passed in is changed in place, and that same list is returned.
      for (int i = entities.Count - 1; i >= 0; i--) {
        if (!gameContext.IsUncoveredElement(entities[i])) {
          entities.RemoveAt(i);
        }
      }

      return entities;
    }

    /// <summary>
    /// Проверяет, является ли элемент непокрытым (в его позиции нет элемента покрытия).
    /// </summary>
    public static bool IsUncoveredElement(
        [NotNull] this GameContext gameContext,
        [CanBeNull] GameEntity element) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      // Any active cover counts, even one with isPermitSelection, so this test is stricter than
      // IsInteractable. An entity without a position is treated as covered.
      return element != null
             && element.hasPosition
             && gameContext.GetCoverElementAtPos(element.position.value) == null;
    }

    /// <summary>
    /// Возвращает Y-координату для запуска падения элемента в указанной колонке.
    /// </summary>
    public static int GetEntryPositionY(
        this GameContext context, int x) {
      // A field component is required here, while a column outside the field gives -1 instead of
      // an exception.
      if (!context.hasField) {
        throw new InvalidOperationException("Context should have field.");
      }

      var fieldComp = context.field;
      if (x >= fieldComp.width || x < 0) {
        return -1;
      }

      Position pos;
      var height = fieldComp.height;
      // The for loop has an empty body and only advances pos.y from 0 while cells stay passable.
      // For example, if rows 0 and 1 of column x are space and row 2 is an ordinary cell, the loop
      // stops with pos.y equal to 2.
      for (pos = new Position(x, 0); pos.y < height && context.IsPassablePosition(pos); pos = new Position(x, pos.y + 1)) ;

      var entryPositionY = pos.y;
      // If every row is passable, pos.y ends equal to height. With height 5 and an all-space
      // column, the method returns -1.
      if (entryPositionY != height) {
        return entryPositionY;
      }

      return -1;
    }
    
    /// <summary>
    /// Получает текущее состояние игровых данных на основе текущего состояния игрового контекста и контекста состояния.
    /// </summary>
    /// <param name="gameContext">Игровой контекст для получения данных.</param>
    /// <param name="stateContext">Контекст состояния для получения данных о цели и информации о ходах.</param>
    /// <returns>Объект с игровыми данными.</returns>
    public static LevelData GetLevelData([NotNull] this GameContext gameContext,
        [NotNull] StateContext stateContext) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      if (stateContext == null) {
        throw new ArgumentNullException(nameof(stateContext));
      }

      // GetFieldSize throws when the field is missing or has a non-positive size, so saving needs
      // a fully set-up field.
      var fieldSize = gameContext.GetFieldSize();
      var elements = new List<ElementData>();
      var entities = gameContext
          .GetGroup(GameMatcher.AllOf(GameMatcher.FieldElement, GameMatcher.Position));
      
      // The scan runs only once per process. Its result comes from the first context passed in and
      // is reused for every later context.
      if (_elementDataComponentIndices == null) {
        // Определяем индексы компонентов, наследуемых от ElementDataComponent
        var tempIndices = new List<int>();
        var componentTypes = gameContext.contextInfo.componentTypes;
        var len = componentTypes.Length;
        var componentDataType = typeof(ElementDataComponent);
        for (int i = 0; i < len; i++) {
          var componentType = componentTypes[i];
          // IsAssignableFrom also matches ElementDataComponent itself, along with all of its
          // subclasses.
          if (componentDataType.IsAssignableFrom(componentType)) {
            tempIndices.Add(i);
          }
        }

        _elementDataComponentIndices = tempIndices.ToArray();
      }
      
      var dataIndices = _elementDataComponentIndices;
      var dataIndicesLen = dataIndices.Length;

      foreach (var entity in entities) {
        var elementType = entity.GetElementType();
        // Every entity that is a field element and has a position must map to a non-default
        // ElementType. One unknown entity aborts the whole save.
        if (elementType == default) {
          throw new InvalidOperationException(
              $"Unexpected element {entity} at {entity.position.value}");
        }

        // Statuette entities without a StatuetteHead component are left out. Only those that carry
        // it are written.
        if (!FilterElementsForSave(entity, elementType)) {
          continue;
        }

        // Components are gathered in component-index order, and each one is cast to the shared
        // base type stored in ElementData.
        var components = new List<ElementDataComponent>();
        for (int i = 0; i < dataIndicesLen; ++i) {
          var dataIndex = dataIndices[i];
          if (entity.HasComponent(dataIndex)) {
            components.Add((ElementDataComponent) entity.GetComponent(dataIndex));
          }
        }

        elements.Add(new ElementData {
          type = elementType,
          position = entity.position.value,
          components = components.ToArray()
        });
      }

      // Goals without a goal collection give an empty array, and null entries inside the
      // collection are skipped.
      var goal = stateContext.hasGoals ? stateContext.goals.current : null;
      var goals = new List<GoalData>();
      if (goal != null) {
        var count = goal.count;

        for (int i = 0; i < count; i++) {
          var curGoal = goal[i];
          if (curGoal != null) {
            goals.Add(curGoal.GetGoalData());
          }
        }
      }

      int movesCount;
      // A missing moves state or a count of zero or less throws, so a level cannot be saved
      // without a positive moves count.
      if (stateContext.hasMovesState && stateContext.movesState.count > 0) {
        movesCount = stateContext.movesState.count;
      } else {
        throw new ArgumentException("StateContext moves state is required");
      }
      
      // The level defaults to 1 when the state context has none. The revision field is not set
      // here.
      return new LevelData {
          level = stateContext.hasLevel ? stateContext.level.value : 1,
          movesCount = movesCount,
          fieldWidth = fieldSize.x,
          fieldHeight = fieldSize.y,
          elements = elements.ToArray(),
          goals = goals.ToArray(),
      };
    }
    
    /// <summary>
    /// Устанавливает данные уровня в предоставленный игровой контекст.
    /// </summary>
    /// <param name="gameContext">Игровой контекст, в который устанавливаются данные.</param>
    /// <param name="entityFactory">Фабрика сущностей для создания объектов в игровой среде.</param>
    /// <param name="levelData">Данные уровня, содержащие информацию о размере поля, размещении элементов и т.д.</param>
    public static void SetLevelData([NotNull] this GameContext gameContext,
        [NotNull] IEntityFactory entityFactory, 
        [NotNull] LevelData levelData) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      if (entityFactory == null) {
        throw new ArgumentNullException(nameof(entityFactory));
      }

      if (levelData == null) {
        throw new ArgumentNullException(nameof(levelData));
      }

      // The field is resized before anything else, so a LevelData with null elements still leaves
      // a field of the given size, just with no elements.
      gameContext.ReplaceField(levelData.fieldWidth, levelData.fieldHeight);

      var elements = levelData.elements;
      if (elements == null) {
        LogUtil.Warn($"No level data elements. (lvl: {levelData.level}, rev: {levelData.revision})",
            nameof(GameContextExtension));
        return;
      }

      var len = elements.Length;
      for (int i = 0; i < len; i++) {
        var element = elements[i];
        var pos = element.position;
        var type = element.type;
        var dataComponents = element.components;

        // This check catches a space written earlier in the array (or already in the context)
        // followed by another element at the same cell. The opposite order, an element first and
        // then a space, is caught in the Space case. Only Barrier passes CanBeOnSpace.
        if (gameContext.IsSpaceInPosition(pos) && !CanBeOnSpace(type)) {
          throw new Exception($"Position {pos} is designated as empty space");
        }

        GameEntity newEntity;

        switch (type) {
          case ElementType.Crystal:
            // RequireColor and RequireHealth throw ArgumentException with the element index, so
            // one bad element stops loading. Entities created for earlier elements remain in the
            // context.
            newEntity = entityFactory.CreateCrystal(RequireColor(dataComponents, i));
            break;
          case ElementType.Crate:
            // Health must lie inside the range set for this element type in GameplaySettings. For
            // example, a crate's health is checked against crateLives and a rock's against
            // rockLives.
            newEntity = entityFactory.CreateCrate(RequireHealth(
                dataComponents, GameplaySettings.crateLives, i));
            break;
          case ElementType.Rock:
            newEntity = entityFactory.CreateRock(RequireHealth(
                dataComponents, GameplaySettings.rockLives, i));
            break;
          case ElementType.Button:
            newEntity = entityFactory.CreateButton();
            break;
          case ElementType.Glass:
            newEntity = entityFactory.CreateGlass(RequireHealth(
                dataComponents, GameplaySettings.glassLives, i));
            break;
          case ElementType.Statuette:
            var size = RequireComponent<SizeComponent>(dataComponents, i);
            var head = RequireComponent<StatuetteHeadComponent>(dataComponents, i);
            // InvalidEnumArgumentException derives from ArgumentException, so it must be caught
            // first. Otherwise a bad direction would be reported as a bad size.
            try {
              newEntity = entityFactory.CreateStatuette(pos, head.direction, size.width, size.height);
            } catch (InvalidEnumArgumentException ex) {
              throw new ArgumentException(
                  $"Invalid direction value: {head.direction}. Element index : {i}", ex);
            } catch (ArgumentException ex) {
              throw new ArgumentException(
                  $"Invalid statuette size: {size.width}x{size.height}. Element index : {i}", ex);
            }
            break;
          case ElementType.Chain:
            newEntity = entityFactory.CreateChain(RequireHealth(
                dataComponents, GameplaySettings.chainLives, i));
            break;
          case ElementType.Combo:
            // If several combo components are present, the first match in this order wins: bomb,
            // dynamite, rainbow, then line.
            if (dataComponents.GetComponent<BombComboComponent>() != null) {
              newEntity = entityFactory.CreateBombCombo(true);
            } else if (dataComponents.GetComponent<DynamiteComboComponent>() != null) {
              newEntity = entityFactory.CreateDynamiteCombo(true);
            } else if (dataComponents.GetComponent<RainbowComboComponent>() != null) {
              newEntity = entityFactory.CreateRainbowCombo(true);
            } else if (dataComponents.GetComponent<LineComboComponent>() is { } lineComboComponent) {
              newEntity = entityFactory.CreateLineCombo(lineComboComponent.effectAxis, true);
            } else {
              throw new ArgumentException(
                  "Unexpected combo components: " + string.Join(", ", dataComponents));
            }
            break;
          case ElementType.Random:
            newEntity = entityFactory.CreateRandomElement();
            break;
          case ElementType.Space:
            // Every entity already at the cell must report a type allowed on space. Since only
            // Barrier is allowed, any earlier element of another kind there makes loading fail.
            foreach (var checkEntity in gameContext.GetEntitiesWithPosition(pos)) {
              if (!CanBeOnSpace(checkEntity.GetElementType())) {
                throw new Exception(
                    $"Position {pos} can't be empty space as it contains field elements");
              }
            }

            newEntity = entityFactory.CreateSpace();
            break;
          case ElementType.Barrier:
            var barrier = dataComponents.GetComponent<BarrierComponent>();
            if (barrier == null) {
              throw new ArgumentException($"Required BarrierComponent not found at {i}");
            }

            // A barrier with no block axis is rejected, because HasBarrierAt matches on the axis
            // and such a barrier could never match.
            if (barrier.blockAxis == Axis2D.None) {
              throw new ArgumentException(
                  $"Invalid BarrierComponent data: block axis should not be {Axis2D.None}. " +
                  "Element index: " + i);
            }

            newEntity = entityFactory.CreateBarrier(barrier.blockAxis);
            break;
          case ElementType.Key:
            newEntity = entityFactory.CreateKey();
            break;
          case ElementType.Ice:
            newEntity = entityFactory.CreateIce(RequireHealth(
                dataComponents, GameplaySettings.iceLives, i));
            break;
          case ElementType.Conveyor:
            // A conveyor needs its ConveyorComponent and a non-empty positions array. The factory
            // also receives the element's own position.
            var conveyor = RequireComponent<ConveyorComponent>(dataComponents, i);
            var positionsCmp = RequirePositions(dataComponents, i);
            newEntity = entityFactory.CreateConveyor(positionsCmp, pos, conveyor.isClockwise, true);
            break;
          case ElementType.ConveyorPlate:
            newEntity = entityFactory.CreateConveyorPlate();
            break;
          case ElementType.Casket:
            var casketComponent = RequireComponent<CasketComponent>(dataComponents, i);
            newEntity = entityFactory.CreateCasket(RequireColor(dataComponents, i), casketComponent.numCrystals);
            break;
          default:
            throw new ArgumentException("Unexpected element type: " + type);
        }

        // The position is applied after creation for every type, and only from this point does
        // GetEntitiesWithPosition see the new entity. That is what lets the space checks for later
        // elements in the loop find it.
        newEntity.ReplacePosition(pos);

        // Only entities that have a view are flagged to have their view moved to the new position.
        if (!newEntity.isViewLess) {
          newEntity.isUpdateViewPosition = true;
        }
      }
    }

    #region Широко используемые методы (может вернуть скрытый потенциал производительности)
    
    /// <summary>
    /// Проверяет, является ли указанная позиция пространством.
    /// </summary>
    public static bool IsSpaceInPosition([NotNull] this GameContext gameContext, 
        Position position) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      // There is no destroyed or collected filter here, so a space entity that is being removed
      // still counts as space.
      var elements = gameContext.GetEntitiesWithPosition(position);
      foreach (var element in elements) {
        if (element.isSpace && element.isFieldStructureLayer) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Исключает позиции, являющиеся пространством, из списка позиций.
    /// </summary>
    public static void ExcludeSpacePosition([NotNull] this GameContext gameContext,
        [NotNull] List<Position> positions) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      if (positions == null) {
        throw new ArgumentNullException(nameof(positions));
      }

      // The loop walks backwards so that removing an entry does not skip the next one. The
      // caller's list is changed in place.
      for (int i = positions.Count - 1; i >= 0; --i) {
        if (gameContext.IsSpaceInPosition(positions[i])) {
          positions.RemoveAt(i);
        }
      }
    }

    /// <summary>
    /// Проверяет, является ли позиция проходимой на основе присутствующих элементов.
    /// </summary>
    public static bool IsPassablePosition([NotNull] this GameContext gameContext, Position position) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      // A cell is passable if it holds a space, or a conveyor cell without a plate. A plain empty
      // cell is not passable: no entities, or only main-layer elements, give false.
      var elements = gameContext.GetEntitiesWithPosition(position);
      var hasConveyor = false;

      foreach (var element in elements) {
        if (element.isSpace && element.isFieldStructureLayer) {
          return true;
        }

        // A plate blocks passage at once, even when a conveyor cell shares the cell with it.
        if (element.isConveyorPlate && element.isFieldStructureLayer) {
          return false;
        }
        
        if (element.hasConveyorCell && element.isFieldStructureLayer) {
          hasConveyor = true;
        }
      }

      return hasConveyor;
    }

    /// <summary>
    /// Определяет, является ли позиция допустимой в пределах игрового поля.
    /// </summary>
    public static bool IsValidPosition([NotNull] this GameContext gameContext, Position value) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      // With no field, every position is invalid. Otherwise both coordinates must fall in [0,
      // width) and [0, height).
      var field = gameContext.hasField ? gameContext.field : null;
      if (field != null) {
        var width = field.width;
        var height = field.height;

        if ((value.x >= 0 && width > 0 && value.x < width)
            && (value.y >= 0 && height > 0 && value.y < height)) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Проверяет, является ли позиция выходом из игрового поля.
    /// </summary>
    public static bool IsExitPosition([NotNull] this GameContext gameContext, Position value) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      var field = gameContext.hasField ? gameContext.field : null;
      if (field != null) {
        var x = value.x;

        // The scan runs from the top row downward past space cells and stops at the highest row in
        // column x that is not space. For example, with height 9 and rows 8 and 7 being space, y
        // ends at 6, so only (x, 6) is an exit.
        var y = field.height - 1;
        while (y >= 0 && gameContext.IsSpaceInPosition(new Position(x, y))) {
          y--;
        }

        // A column that is all space has no exit. The x coordinate is not checked against the
        // field width.
        if (y >= 0) {
          return value.y == y;
        }
      }

      return false;
    }

    /// <summary>
    /// Сбрасывает состояние выбранного элемента в игровом контексте.
    /// </summary>
    public static void ResetSelectedItem([NotNull] this GameContext gameContext) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }

      // A null selected entity means nothing is selected, and then the call does nothing. Only the
      // isSelected flag is cleared; the entity itself is kept.
      var selectedItem = gameContext.selectedEntity;
      if (selectedItem != null) {
        selectedItem.isSelected = false;
      }
    }

    /// <summary>
    /// Creates a new entity whose only component is the given animation intent.
    /// </summary>
    public static void CreateAnimationIntent([NotNull] this GameContext gameContext,
        AnimationId animationId) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }
      
      gameContext.CreateEntity()
          .AddAnimationIntent(animationId);
    }
    
    /// <summary>
    /// Получает размер игрового поля.
    /// </summary>
    /// <param name="gameContext">Игровой контекст для получения размера поля.</param>
    /// <returns>Размер поля в виде объекта Position.</returns>
    public static Position GetFieldSize([NotNull] this GameContext gameContext) {
      if (gameContext == null) {
        throw new ArgumentNullException(nameof(gameContext));
      }
      
      // Width and height are both required to be positive. The result carries width in x and
      // height in y.
      var field = gameContext.hasField ? gameContext.field : null;
      if (field == null || field.width <= 0 || field.height <= 0) {
        throw new InvalidOperationException("Field not found or has invalid dimensions.");
      }

      return new Position(field.width, field.height);
    }

    /// <summary>
    /// Gets the cell just outside the field next to an edge cell (the left or right edge first,
    /// then the bottom or top), or the position itself for a cell that is on no edge.
    /// </summary>
    public static Position GetFakeNeighbor(this Position position, [NotNull] GameContext gameContext) {
      // The left and right edges are checked before the bottom and top, so a corner resolves
      // sideways. On an 8 by 8 field, (7, 0) gives (8, 0) and (0, 7) gives (-1, 7). An interior
      // cell such as (3, 3) is returned unchanged.
      var size = gameContext.GetFieldSize();
      if (position.x == 0) {
        return new Position(-1, position.y);
      }

      if (position.x == size.x - 1) {
        return new Position(size.x, position.y);
      }

      if (position.y == 0) {
        return new Position(position.x, -1);
      }

      if (position.y == size.y - 1) {
        return new Position(position.x, size.y);
      }

      return position;
    }
    #endregion
    
    #region Вспомогательные методы

    /// <summary>
    /// Active means the entity is a field element that is neither destroyed nor collected. Most
    /// layer lookups in this class rely on this test.
    /// </summary>
    private static bool IsActiveFieldElement(GameEntity entity) {
      return entity.isFieldElement && !entity.isDestroyed && !entity.isCollected;
    }

    /// <summary>
    /// Only statuettes are filtered here: one without a StatuetteHead component is not saved. Every
    /// other type passes.
    /// </summary>
    private static bool FilterElementsForSave(GameEntity element, ElementType type) {
      if (type == ElementType.Statuette && !element.hasStatuetteHead) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// The check rejects numbers that are not defined members of ElementColor, as well as None. For
    /// example, a color stored as an unknown integer fails here, not later in the factory.
    /// </summary>
    private static ElementColor RequireColor(ElementDataComponent[] components, int index) {
      var color = RequireComponent<ColorComponent>(components, index).value;
      if (!Enum.IsDefined(typeof(ElementColor), color) || color == ElementColor.None) {
        throw new ArgumentException(
            $"Invalid ColorComponent color: {color}. Element index: {index}");
      }

      return color;
    }

    /// <summary>
    /// The health value comes from the element's HealthComponent and is checked against the range
    /// passed in for that element type. The index is used only for the error message.
    /// </summary>
    private static int RequireHealth(ElementDataComponent[] components, Range healthRange, int index) {
      var health = RequireComponent<HealthComponent>(components, index).value;
      if (!healthRange.Contains(health)) {
        throw new ArgumentException(
            $"Invalid HealthComponent data: health should be between {healthRange.min} and {healthRange.max}, inclusive. Element index: {index}");
      }

      return health;
    }
    
    /// <summary>
    /// A null or empty positions array throws, so a conveyor always gets at least one position.
    /// </summary>
    private static Position[] RequirePositions(ElementDataComponent[] components, int index) {
      var positions = RequireComponent<PositionsComponent>(components, index).value;
      if (positions == null || positions.Length == 0) {
        throw new Exception("Required positions values not found");
      }
      return positions;
    }

    /// <summary>
    /// GetComponent is given the concrete type, and a missing component throws. The index is used
    /// only to name the failing element in the message.
    /// </summary>
    private static TComponent RequireComponent<TComponent>(
        ElementDataComponent[] components, int index)
        where TComponent : ElementDataComponent {
      var component = components.GetComponent<TComponent>();
      if (component == null) {
        throw new ArgumentException($"Required {typeof(TComponent).Name} not found at {index}");
      }
      return component;
    }

    /// <summary>
    /// Barrier is the only type allowed to share a cell with space, both when space is placed and
    /// when an element is placed onto space.
    /// </summary>
    private static bool CanBeOnSpace(ElementType type) {
      return type == ElementType.Barrier;
    }

    #endregion
  }
}
