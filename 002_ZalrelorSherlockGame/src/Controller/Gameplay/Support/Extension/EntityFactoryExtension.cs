/*
 * Extension methods on the entity factory that build game objects out of several entities or
 * random choices: a grid of statuette entities, a combo of random or given type, a conveyor ring,
 * and a crystal of random or given color. For combos and crystals, undefined enum values throw,
 * while the enum default is swapped for a random pick from the matching GameplayEnumTypeExtension
 * list through the given generator. The conveyor builder creates the head first and then one cell
 * per position. Each cell is given the head's id, and a private helper links each element to the
 * next position so the ring closes back at the head.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для фабрик игровых сущностей.
    /// </summary>
    public static class EntityFactoryExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Создает статуэтку.
        /// Возвращает ее голову.
        /// </summary>
        /// <param name="factory">Фабрика сущностей.</param>
        /// <param name="pos">Базовая позиция.</param>
        /// <param name="direction">Направление.</param>
        /// <param name="width">Ширина.</param>
        /// <param name="height">Высота.</param>
        [NotNull]
        public static GameEntity CreateStatuette(this IEntityFactory factory, Position pos,
                                                 Direction2D direction, byte width, byte height)
        {
            // The loops below consume this array with x as the outer loop and y as the inner, so
            // entity k goes to column k / height and row k % height; for example, with width 2 and
            // height 3, entity 4 lands at (pos.x + 1, pos.y + 1). The array must hold at least
            // width * height entities or indexing throws.
            var entities = factory.CreateStatuette(direction, width, height);
            var idx      = 0;

            // Set to whichever entity has the StatuetteHead component; if more than one has it,
            // the last one met in loop order wins.
            GameEntity head = null;

            // The bounds are computed as int, so pos.x + width is not truncated to a byte.
            for (int x = pos.x, tx = pos.x + width; x < tx; x++)
            {
                for (int y = pos.y, ty = pos.y + height; y < ty; y++)
                {
                    var e = entities[idx++];

                    if (e.hasStatuetteHead) head = e;

                    e.AddPosition(new Position(x, y));
                }
            }

            return head;
        }

        /// <summary>
        /// Создает комбинацию со случайноым типом.
        /// </summary>
        /// <param name="factory">Фабрика сущностей.</param>
        /// <param name="randomGenerator">Генератор случайных чисел.</param>
        /// <param name="comboType">Тип комбинации.</param>
        /// <param name="generateLighting">Генерировать свечение.</param>
        [NotNull]
        public static GameEntity CreateRandomCombo([NotNull] this IEntityFactory factory,
                                                   [NotNull] IRandomGenerator randomGenerator,
                                                   ComboType comboType,
                                                   bool generateLighting = true )
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            if (randomGenerator == null)
            {
                throw new ArgumentNullException(nameof(randomGenerator));
            }

            // This check runs before the default is replaced, so an undeclared numeric value
            // throws instead of being randomized.
            if (!Enum.IsDefined(typeof(ComboType), comboType))
            {
                throw new InvalidEnumArgumentException(nameof(comboType), (int) comboType, typeof(ComboType));
            }

            // The default value means "any type": one is drawn from the comboTypes list.
            if (comboType == default(ComboType))
            {
                comboType = randomGenerator.GetRandom(GameplayEnumTypeExtension.comboTypes);
            }

            GameEntity entity = null;

            switch (comboType)
            {
                case ComboType.Line:
                    // Line combos also get a random axis, where a true result from Next() gives
                    // Horizontal.
                    entity = factory.CreateLineCombo(randomGenerator.Next() ? Axis2D.Horizontal : Axis2D.Vertical, generateLighting);
                    break;
                case ComboType.Bomb:
                    entity = factory.CreateBombCombo(generateLighting);
                    break;
                case ComboType.Rainbow:
                    entity = factory.CreateRainbowCombo(generateLighting);
                    break;
                case ComboType.Dynamite:
                    entity = factory.CreateDynamiteCombo(generateLighting);
                    break;
            }

            return entity;
        }

        /// <summary>
        /// Создать конвеер.
        /// Конвейер представляет из себя кольцо из ячеек, одна из которых — заголовок.
        /// </summary>
        /// <param name="factory">Фабрика сущностей.</param>
        /// <param name="positions">Позиции всех ячеек (не считающих заголовок).</param>
        /// <param name="headPosition">Позиция заголовка.</param>
        /// <param name="isClockWise">Говорит о направлении вращения.</param>
        /// <param name="addToField">
        /// Задавать ли элементам позицию на поле [true]
        /// или нет [false].
        /// </param>
        /// <returns>Сущность заголовка.</returns>
        [NotNull]
        public static GameEntity CreateConveyor([NotNull] this IEntityFactory factory,
                                                [NotNull, NotEmpty] Position[] positions,
                                                Position headPosition,
                                                bool isClockWise,
                                                bool addToField = true)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            if (positions == null || positions.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(positions), positions);
            }

            var l = positions.Length;

            // Создаем заголовок
            var headElement     = factory.CreateConveyorHead(isClockWise);
            // Every cell gets the head's id, so each cell can refer back to its ring's head.
            var headIndexOfNext = headElement.GetId();

            // Обрабатываем заголовок
            AddConveyorPositions(headElement, headPosition, positions[0], addToField);

            for (var i = 0; i < l; i++)
            {
                var element = factory.CreateConveyorCell(headIndexOfNext);
                // Each cell points to the position after it, and the last one points back to
                // headPosition; for positions A, B, C the links are head→A, A→B, B→C, C→head.
                var next    = i == l - 1 ? headPosition : positions[i + 1];

                AddConveyorPositions(element, positions[i], next, addToField);
            }

            return headElement;
        }

        private static void AddConveyorPositions([NotNull] GameEntity element, Position current, Position next, bool addToField)
        {
            // With addToField false the element gets only its next-position link and no Position,
            // and isUpdateViewPosition is left unset.
            if (addToField)
            {
                element.AddPosition(current);
                element.isUpdateViewPosition = true;
            }

            element.AddConveyorNextPosition(next);
        }

        /// <summary>
        /// Создает кристалл случайного элемента.
        /// </summary>
        /// <param name="factory">Фабрика сущностей.</param>
        /// <param name="randomGenerator">Генератор случайных чисел.</param>
        /// <param name="elementColor">Цвет элемента.</param>
        [NotNull]
        public static GameEntity CreateRandomCrystal([NotNull] this IEntityFactory factory,
                                                     [NotNull] IRandomGenerator randomGenerator,
                                                     ElementColor elementColor)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            if (randomGenerator == null)
            {
                throw new ArgumentNullException(nameof(randomGenerator));
            }

            if (!Enum.IsDefined(typeof(ElementColor), elementColor))
            {
                throw new InvalidEnumArgumentException(nameof(elementColor), (int)elementColor, typeof(ElementColor));
            }

            // As with combos, the default color means "any color" and is replaced by a random pick
            // from elementColors.
            if (elementColor == default(ElementColor))
            {
                elementColor = randomGenerator.GetRandom(GameplayEnumTypeExtension.elementColors);
            }

            return factory.CreateCrystal(elementColor, null);
        }

        #endregion
    }
}
