/*
 * Builds the playing field when systems initialize. Setup must first receive the entity factory,
 * game context and level data container. Initialize then loads the level data into the game
 * context through the factory and creates a touch-field entity, sized to the resulting field, in
 * the shared input context.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Gameplay;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public class FieldSystem : SystemBase, IFieldSystem
    {
        private GameContext _gameContext;
        private IEntityFactory _entityFactory;
        private ILevelDataContainer _levelDataContainer;

        public void Setup(IEntityFactory entityFactory, GameContext gameContext,
            ILevelDataContainer levelDataContainer)
        {
            if (entityFactory == null)
            {
                throw new ArgumentNullException("entityFactory");
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException("gameContext");
            }

            if (levelDataContainer == null)
            {
                throw new ArgumentNullException("levelDataContainer");
            }

            _gameContext = gameContext;
            _entityFactory = entityFactory;
            _levelDataContainer = levelDataContainer;

            SetupComplete(true);
        }

        public void Initialize()
        {
            // Guards against Initialize running before Setup has stored the three references.
            CheckIsSetupCompleted();

            var context = _gameContext;
            var levelData = _levelDataContainer.levelData;
            context.SetLevelData(_entityFactory, levelData);

            // The field component is read after SetLevelData, so it reflects the loaded level.
            InitTouchField(context.field);
        }

        private void InitTouchField(FieldComponent field)
        {
            int fieldWidth = field.width;
            int fieldHeight = field.height;

            var inputEntity = Contexts.sharedInstance.input.CreateEntity();
            // The center lies half the field size right of and below the origin (y is negative),
            // and the size covers the whole field. For a 9x10 field, the center is (4.5, -5) and
            // the size is (9, 10), each multiplied by CELL_SIZE.
            inputEntity.AddTouchField(new Vector2(fieldWidth * GameplayViewSettings.CELL_SIZE * 0.5f, -fieldHeight * GameplayViewSettings.CELL_SIZE * 0.5f),
                new Vector2(fieldWidth * GameplayViewSettings.CELL_SIZE, fieldHeight * GameplayViewSettings.CELL_SIZE));
        }
    }
}
