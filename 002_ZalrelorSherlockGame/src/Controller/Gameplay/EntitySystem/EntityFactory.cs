/*
 * Builds game entities for each kind of board element. Each method creates an entity in the game
 * context and sets the flags and components that make up that element. Input is checked first:
 * None or undefined enum values, and lives, crystal or size values missing from the
 * GameplaySettings lists, throw before any entity is created. The combo creators share a base
 * entity with fall, select and swap flags, and the conveyor creators share a private cell builder.
 * Disposing clears the context reference.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Enum;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public class EntityFactory : Factory, IEntityFactory
    {
        /// <summary>
        /// Set in the constructor and cleared to null by DoManagedDispose. CreateRandomElement and
        /// CreateCrystal test it and throw ObjectDisposedException once it is null.
        /// </summary>
        private GameContext _gameContext;

        public EntityFactory([JetBrains.Annotations.NotNull] GameContext gameContext)
        {
            if (gameContext == null)
            {
                throw new ArgumentNullException("gameContext");
            }

            _gameContext = gameContext;
        }

        /// <summary>
        /// Marks a main-layer field element as random. Unlike CreateCrystal, it adds no color,
        /// health or movement flags.
        /// </summary>
        public GameEntity CreateRandomElement()
        {
            if (_gameContext == null)
            {
                throw CreateObjectDisposedException();
            }

            var entity = _gameContext.CreateEntity();
            entity.isRandomElement = true;
            entity.isFieldElement = true;
            entity.isMainLayer = true;

            return entity;
        }

        /// <summary>
        /// When entity is given, the crystal components go onto that existing entity instead of a
        /// new one. None is rejected before the IsDefined check, so a bad color never reaches the
        /// context.
        /// </summary>
        public GameEntity CreateCrystal(ElementColor color, GameEntity entity = null)
        {
            if (color == ElementColor.None)
            {
                throw new ArgumentException(color + " is not supported.", "color");
            }

            if (!Enum.IsDefined(typeof(ElementColor), color))
            {
                throw new ArgumentException(color + "is not defined.", "color");
            }

            if (_gameContext == null)
            {
                throw CreateObjectDisposedException();
            }

            entity = entity ?? _gameContext.CreateEntity();

            entity.isCrystal = true;
            entity.isFieldElement = true;
            entity.isMainLayer = true;
            // Crystals and buttons start at health 1. Crates, rocks, glass, chains and ice take
            // their health from the lives argument, and caskets use a fixed setting.
            entity.AddHealth(1);
            entity.isSelectable = true;
            entity.isSwappable = true;
            entity.isFallable = true;
            entity.isMatchable = true;
            entity.AddColor(color);

            return entity;
        }

        /// <summary>
        /// Bomb combos can be activated by a swap or by a touch. If withLightning is false, the
        /// LightningGenerate component is left out; if true, it is added with arguments 2 and 1.
        /// </summary>
        public GameEntity CreateBombCombo(bool withLightning = true)
        {
            var entity = CreateBaseComboEntity();

            entity.isBombCombo = true;
            entity.isComboSwapActivatable = true;
            entity.isComboTouchActivatable = true;
            entity.isMainLayer = true;

            if (withLightning)
            {
                entity.AddLightningGenerate(2, 1);
            }

            return entity;
        }

        /// <summary>
        /// Unlike bomb, dynamite and line combos, rainbow combos are not touch-activated. They use
        /// the same-swap and swap-with-color activation flags instead.
        /// </summary>
        public GameEntity CreateRainbowCombo(bool withLightning = true)
        {
            var entity = CreateBaseComboEntity();

            entity.isRainbowCombo = true;
            entity.isSameSwapActivatable = true;
            entity.isComboSwapWithColorActivatable = true;
            entity.isMainLayer = true;

            if (withLightning)
            {
                entity.AddLightningGenerate(2, 1);
            }

            return entity;
        }

        /// <summary>
        /// Sets the same flags as CreateBombCombo. Only the combo flag and the first
        /// LightningGenerate argument (3 instead of 2) differ.
        /// </summary>
        public GameEntity CreateDynamiteCombo(bool withLightning = true)
        {
            var entity = CreateBaseComboEntity();

            entity.isDynamiteCombo = true;
            entity.isComboSwapActivatable = true;
            entity.isComboTouchActivatable = true;
            entity.isMainLayer = true;

            if (withLightning)
            {
                entity.AddLightningGenerate(3, 1);
            }

            return entity;
        }

        /// <summary>
        /// The axis is stored in the LineCombo component. None is rejected before the IsDefined
        /// check, and both failures throw ArgumentOutOfRangeException rather than the
        /// InvalidEnumArgumentException used by other creators. LightningGenerate gets 1 and 1
        /// here.
        /// </summary>
        public GameEntity CreateLineCombo(Game.Controller.Gameplay.Support.Axis2D effectAxis, bool withLightning = true)
        {
            if (effectAxis == Game.Controller.Gameplay.Support.Axis2D.None)
            {
                throw new ArgumentOutOfRangeException("effectAxis", effectAxis + " is not supported.");
            }

            if (!Enum.IsDefined(typeof(Game.Controller.Gameplay.Support.Axis2D), effectAxis))
            {
                throw new ArgumentOutOfRangeException("effectAxis", effectAxis + " is not defined.");
            }

            GameEntity entity = CreateBaseComboEntity();

            entity.AddLineCombo(effectAxis);
            entity.isComboSwapActivatable = true;
            entity.isComboTouchActivatable = true;
            entity.isMainLayer = true;

            if (withLightning)
            {
                entity.AddLightningGenerate(1, 1);
            }

            return entity;
        }

        /// <summary>
        /// Creates a bare entity with only the SuperCombo component. The two ids are stored as
        /// given, with no check that such entities exist.
        /// </summary>
        public GameEntity CreateSuperCombo(SuperComboType superComboType, int sourceEntityId, int targetEntityId)
        {
            if (superComboType == SuperComboType.None || !Enum.IsDefined(typeof(SuperComboType), superComboType))
            {
                throw new InvalidEnumArgumentException("superComboType", (int) superComboType,
                    typeof(SuperComboType));
            }

            var entity = _gameContext.CreateEntity();
            entity.AddSuperCombo(superComboType, sourceEntityId, targetEntityId);

            return entity;
        }

        /// <summary>
        /// Lives must be one of the values in GameplaySettings.crateLives; any other count throws,
        /// zero or negative included unless listed there. Crates are flagged to take hits from
        /// adjacent matches.
        /// </summary>
        public GameEntity CreateCrate(int lives)
        {
            if (!GameplaySettings.crateLives.Contains(lives))
            {
                throw new ArgumentOutOfRangeException("lives");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isCrate = true;
            entity.isMainLayer = true;
            entity.AddHealth(lives);
            entity.isHitByMatchAdjacency = true;

            return entity;
        }

        /// <summary>
        /// Rocks carry health from rockLives but, unlike crates, caskets and buttons, no
        /// isHitByMatchAdjacency flag.
        /// </summary>
        public GameEntity CreateRock(int lives)
        {
            if (!GameplaySettings.rockLives.Contains(lives))
            {
                throw new ArgumentOutOfRangeException("lives");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isRock = true;
            entity.isMainLayer = true;
            entity.AddHealth(lives);

            return entity;
        }

        /// <summary>
        /// A casket stores its color and crystal count. Its health is always
        /// GameplaySettings.CASKET_LIVES rather than an argument, and numCrystals must be listed in
        /// GameplaySettings.casketCrystals.
        /// </summary>
        public GameEntity CreateCasket(ElementColor color, int numCrystals)
        {
            if (!Enum.IsDefined(typeof(ElementColor), color) ||
                color == ElementColor.None)
            {
                throw new InvalidEnumArgumentException("color", (int) color, typeof(ElementColor));
            }

            if (!GameplaySettings.casketCrystals.Contains(numCrystals))
            {
                throw new ArgumentOutOfRangeException("numCrystals");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.AddColor(color);
            entity.AddCasket(numCrystals);
            entity.isMainLayer = true;
            entity.AddHealth(GameplaySettings.CASKET_LIVES);
            entity.isHitByMatchAdjacency = true;

            return entity;
        }

        /// <summary>
        /// A button is selected, swapped and falls like a crystal, but it has no color and is not
        /// matchable. It also blocks explosive waves.
        /// </summary>
        public GameEntity CreateButton()
        {
            var entity = _gameContext.CreateEntity();

            entity.isFieldElement = true;
            entity.isButton = true;
            entity.isMainLayer = true;
            entity.AddHealth(1);
            entity.isSelectable = true;
            entity.isSwappable = true;
            entity.isFallable = true;
            entity.isHitByMatchAdjacency = true;
            entity.isExplosiveWaveBlock = true;

            return entity;
        }

        /// <summary>
        /// Glass is placed at the Glass index of the substrate layer instead of the main layer.
        /// </summary>
        public GameEntity CreateGlass(int lives)
        {
            if (!GameplaySettings.glassLives.Contains(lives))
            {
                throw new ArgumentOutOfRangeException("lives");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isGlass = true;
            entity.AddSubstrateLayer(SubstratePositionIndex.Glass);
            entity.AddHealth(lives);

            return entity;
        }

        /// <summary>
        /// Chains sit at the Chain index of the cover layer and set isCellFallBlock. Lives must be
        /// listed in GameplaySettings.chainLives.
        /// </summary>
        public GameEntity CreateChain(int lives)
        {
            if (!GameplaySettings.chainLives.Contains(lives))
            {
                throw new ArgumentOutOfRangeException("lives");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isChain = true;
            entity.AddCoverLayer(CoverPositionIndex.Chain);
            entity.AddHealth(lives);
            entity.isCellFallBlock = true;

            return entity;
        }

        /// <summary>
        /// A space is a view-less field-structure element with no health and no layer index.
        /// </summary>
        public GameEntity CreateSpace()
        {
            var entity = _gameContext.CreateEntity();
            entity.isSpace = true;
            entity.isFieldStructureLayer = true;
            entity.isFieldElement = true;
            entity.isViewLess = true;

            return entity;
        }

        /// <summary>
        /// The block axis is stored in the Barrier component, and the entity is placed at the
        /// Barrier slot of the upper structure layer.
        /// </summary>
        public GameEntity CreateBarrier(Game.Controller.Gameplay.Support.Axis2D blockAxis)
        {
            if (!Enum.IsDefined(typeof(Game.Controller.Gameplay.Support.Axis2D), blockAxis) ||
                blockAxis == Game.Controller.Gameplay.Support.Axis2D.None)
            {
                throw new InvalidEnumArgumentException("blockAxis", (int) blockAxis,
                    typeof(Game.Controller.Gameplay.Support.Axis2D));
            }

            GameEntity entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isFieldStructureLayer = true;
            entity.AddStructureUpperPosition(StructureUpperPositionIndex.Barrier);
            entity.AddBarrier(blockAxis);

            return entity;
        }

        /// <summary>
        /// Returns width times height entities, with index 0 as the head that holds Size and
        /// StatuetteHead. Every entity, the head included, gets a substrate Statuette layer and a
        /// Statuette component holding the head's id, which links the parts together. For a 2x3
        /// statuette the array has 6 entries: the head plus 5 new entities.
        /// </summary>
        public GameEntity[] CreateStatuette(Direction2D direction, byte width, byte height)
        {
            if (!Enum.IsDefined(typeof(Direction2D), direction) ||
                direction == Direction2D.None)
            {
                throw new InvalidEnumArgumentException("direction", (int) direction, typeof(Direction2D));
            }

            // Bottom is logged as an error but still accepted.
            if (direction == Direction2D.Bottom)
            {
                LogError("Upside down statuette created!", "CreateStatuette");
            }

            // The size may be given in either orientation. If GameplaySettings.statuetteSizes
            // holds (2,3), both width 2 by height 3 and width 3 by height 2 pass.
            bool isSupportedSize = false;
            var statuetteSizes = GameplaySettings.statuetteSizes;
            for (var i = 0; i < statuetteSizes.Length; i++)
            {
                var statuetteSize = statuetteSizes[i];
                if (width == statuetteSize.x && height == statuetteSize.y ||
                    width == statuetteSize.y && height == statuetteSize.x)
                {
                    isSupportedSize = true;
                    break;
                }
            }

            if (!isSupportedSize)
            {
                throw new ArgumentException("Incorrect statuette size : " + width + "x" + height);
            }

            var headEntity = _gameContext.CreateEntity();
            headEntity.AddSize(width, height);
            headEntity.AddStatuetteHead(direction);

            int num = width * height;
            var createdEntities = new GameEntity[num];
            createdEntities[0] = headEntity;
            var id = headEntity.GetId();
            // createdEntities[0] already holds the head, so ?? creates new entities only for index
            // 1 and up.
            for (int k = 0; k < num; k++)
            {
                var entity = createdEntities[k] ?? _gameContext.CreateEntity();
                entity.isFieldElement = true;
                entity.AddSubstrateLayer(SubstratePositionIndex.Statuette);
                entity.AddStatuette(id);
                createdEntities[k] = entity;
            }

            return createdEntities;
        }

        /// <summary>
        /// Only keys get isReachBottomCollect and isShuffleIgnore among these creators. They carry
        /// no health component.
        /// </summary>
        public GameEntity CreateKey()
        {
            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isKey = true;
            entity.isMainLayer = true;
            entity.isSelectable = true;
            entity.isSwappable = true;
            entity.isFallable = true;
            entity.isReachBottomCollect = true;
            entity.isShuffleIgnore = true;

            return entity;
        }

        /// <summary>
        /// Ice sits at the Ice index of the cover layer. It is the only element here marked
        /// isFollower and isPermitSelection.
        /// </summary>
        public GameEntity CreateIce(int lives)
        {
            if (!GameplaySettings.iceLives.Contains(lives))
            {
                throw new ArgumentOutOfRangeException("lives");
            }

            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isIce = true;
            entity.isFollower = true;
            entity.isPermitSelection = true;
            entity.AddCoverLayer(CoverPositionIndex.Ice);
            entity.AddHealth(lives);

            return entity;
        }

        /// <summary>
        /// The head is a conveyor cell whose conveyor id is its own entity id. It alone gets the
        /// Conveyor component, which holds the rotation direction.
        /// </summary>
        public GameEntity CreateConveyorHead(bool isClockwise)
        {
            var entity = _gameContext.CreateEntity();
            entity = CreateConveyorCell(entity, entity.GetId());
            entity.AddConveyor(isClockwise);

            return entity;
        }

        /// <summary>
        /// A plate is its own entity at the ConveyorPlate slot of the lower structure layer; it is
        /// not a conveyor cell.
        /// </summary>
        public GameEntity CreateConveyorPlate()
        {
            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isFieldStructureLayer = true;
            entity.AddStructureLowerPosition(StructureLowerPositionIndex.ConveyorPlate);
            entity.isConveyorPlate = true;

            return entity;
        }

        /// <summary>
        /// Pass the head entity's id, the same value CreateConveyorHead stores in its own cell.
        /// </summary>
        public GameEntity CreateConveyorCell(int conveyorId)
        {
            var entity = _gameContext.CreateEntity();

            return CreateConveyorCell(entity, conveyorId);
        }

        /// <summary>
        /// Only the context reference is dropped; entities already created are not touched here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _gameContext = null;
        }

        private GameEntity CreateConveyorCell([JetBrains.Annotations.NotNull] GameEntity element,
            int conveyorId)
        {
            element.isFieldElement = true;
            element.isFieldStructureLayer = true;
            element.AddStructureLowerPosition(StructureLowerPositionIndex.Conveyor);
            element.AddConveyorCell(conveyorId);

            return element;
        }

        /// <summary>
        /// Shared start for bomb, rainbow, dynamite and line combos: a fallable, selectable,
        /// swappable field element with no health. Each caller sets isMainLayer and its own
        /// activation flags.
        /// </summary>
        private GameEntity CreateBaseComboEntity()
        {
            var entity = _gameContext.CreateEntity();
            entity.isFieldElement = true;
            entity.isFallable = true;
            entity.isSelectable = true;
            entity.isSwappable = true;

            return entity;
        }

        /// <summary>
        /// Uses the runtime type's full name, so a subclass reports its own name.
        /// </summary>
        private Exception CreateObjectDisposedException()
        {
            return new ObjectDisposedException(GetType().FullName);
        }
    }
}
