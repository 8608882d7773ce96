/*
 * Reserves pooled view objects once, on the first Execute. It counts positioned field elements
 * that are not destroy-locked or generated-destroyed, skips conveyor cells, and groups the count
 * by element type. It then asks the pool for one and a half times each count, but only crystals
 * are reserved; the other known types are passed over and unknown ones are logged. Setup must hand
 * over the pool before that first Execute.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Pool;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public class GameObjectPoolPrepareSystem : SystemBase, IGameObjectPoolPrepareSystem
    {
        /// <summary>
        /// Multiplier on each counted type, truncated toward zero: 7 crystals give (int)10.5 = 10
        /// reserved objects, and 1 crystal gives 1.
        /// </summary>
        private const float ENLARGE_COEFFICIENT = 1.5f;
        [NotNull] private readonly GameContext _gameContext;
        private IGameObjectPool _gameObjectPool;
        /// <summary>
        /// Set at the start of the first Execute, before the pool check. Later calls therefore
        /// return at once, even if that first call found no pool and only logged an error.
        /// </summary>
        private bool _executed;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]
        public GameObjectPoolPrepareSystem([NotNull] GameContext gameContext)
        {
            _gameContext = gameContext ?? throw new ArgumentNullException("gameContext");
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]
        public void Setup([NotNull] IGameObjectPool gameObjectPool)
        {
            _gameObjectPool = gameObjectPool ?? throw new ArgumentNullException("gameObjectPool");

            SetupComplete(true);
        }

        public void Execute()
        {
            if (_executed)
            {
                return;
            }

            _executed = true;

            var gameContext = _gameContext;
            var gameObjectPool = _gameObjectPool;

            if (gameObjectPool != null)
            {
                var matcher = GameMatcher
                    .AllOf(GameMatcher.Position, GameMatcher.FieldElement)
                    .NoneOf(GameMatcher.DestroyLocked, GameMatcher.GeneratedDestroyed);

                // The list is borrowed from BufferUtils and handed back to BufferUtils.Clear after
                // counting, so it must not be kept beyond this method.
                var entities = gameContext.GetGroup(matcher).GetEntities(BufferUtils<GameEntity>.Get());
                int count = entities.Count;
                var elementTypesNumbers = new Dictionary<ElementType, int>();
                for (int i = 0; i < count; i++)
                {
                    var entity = entities[i];
                    if (!entity.hasConveyorCell)
                    {
                        var type = entity.GetElementType();
                        // Entities whose type resolves to None are logged and not counted.
                        if (type == ElementType.None)
                        {
                            LogWarn("Unexpected field element: " + entities[i], "Execute");
                            continue;
                        }

                        // The first entity of a type stores 1; later ones increment the stored
                        // count.
                        if (elementTypesNumbers.TryGetValue(type, out int num))
                        {
                            elementTypesNumbers[type] = num + 1;
                        }
                        else
                        {
                            elementTypesNumbers.Add(type, 1);
                        }
                    }
                }

                foreach (var typeNum in elementTypesNumbers)
                {
                    var resultNum = (int) (typeNum.Value * ENLARGE_COEFFICIENT);
                    if (resultNum < 1)
                    {
                        continue;
                    }

                    var type = typeNum.Key;
                    if (elementTypesNumbers.ContainsKey(type))
                    {
                        // Only Crystal reaches Reserve, which uses the gameplay asset for that
                        // type. The listed types break without reserving, and any type not listed
                        // is logged as unexpected.
                        switch (type)
                        {
                            case ElementType.Combo:
                            case ElementType.Glass:
                            case ElementType.Statuette:
                            case ElementType.Space:
                            case ElementType.Chain:
                            case ElementType.Crate:
                            case ElementType.Button:
                            case ElementType.Key:
                            case ElementType.Ice:
                            case ElementType.Conveyor:
                            case ElementType.ConveyorPlate:
                            case ElementType.Casket:
                            case ElementType.Barrier:
                            case ElementType.Rock:
                                break;
                            case ElementType.Crystal:
                                gameObjectPool.Reserve<UnityEngine.Component>(Asset.GameplayElement(type), resultNum);
                                break;
                            default:
                                LogWarn("Unexpected field element type: " + type, "Execute");
                                break;
                        }
                    }
                }

                BufferUtils<GameEntity>.Clear(entities);

                // Called on the same pool, after all reservations are made.
                GameObjectPoolStat.Reset(gameObjectPool);
            }
            else
            {
                LogError("System setup hasn't been performed.", "Execute");
                return;
            }
        }
    }
}
