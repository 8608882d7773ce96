/*
 * Places the field view in world space and sets the height from which falling elements enter. The
 * field's size is its cell width and height times CELL_SIZE. Its centre sits in the middle of the
 * screen after shifting right by a left margin scaled from a 1920-pixel-wide reference. Initialize
 * positions it once. Afterwards, FieldStructureChanged triggers a recalculation only when the
 * system was built in editor mode, because Filter passes nothing otherwise.
 */
using System;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.Camera;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field
{
    /// <summary>
    /// Система для расчета позиции игрового поля.
    /// </summary>
    public class FieldPositionSystem : ReactiveSystemBase<StateEntity>, IFieldPositionSystem
    {
        /// <summary>
        /// Отступ слева в пикселях.
        /// </summary>
        private const int PADDING_LEFT_PX = 280;

        /// <summary>
        /// Отступ справа в пикселях.
        /// </summary>
        private const int PADDING_RIGHT_PX = 50;

        #region Fields

        /// <summary>
        /// Игровое поле.
        /// </summary>
        [NotNull]
        private readonly IFieldView _fieldView;

        /// <summary>
        /// Камера.
        /// </summary>
        [NotNull]
        private readonly ICameraDisplay _camera;

        /// <summary>
        /// Игровой контекст.
        /// </summary>
        [NotNull]
        private readonly GameContext _gameContext;

        /// <summary>
        /// Редакторский режим?
        /// </summary>
        private readonly bool _isEditor;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public FieldPositionSystem(
            [NotNull] IFieldView fieldView
          , [NotNull] ICameraDisplay camera
          , [NotNull] GameContext gameContext
          , [NotNull] StateContext stateContext
          , bool isEditor = false)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
            if (camera == null) throw new ArgumentNullException(nameof(camera));
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));

            this._fieldView = fieldView;
            this._camera = camera;
            this._gameContext = gameContext;

            this._isEditor = isEditor;
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        public void Initialize()
        {
            this.UpdateFieldPosition();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.FieldStructureChanged);
        }

        protected override bool Filter(StateEntity entity)
        {
            // Outside editor mode every collected entity is filtered out, so Execute never runs
            // and the Initialize placement stands.
            return this._isEditor;
        }

        protected override void Execute(System.Collections.Generic.List<StateEntity> entities)
        {
            // The entities themselves are ignored; any structure change recalculates the whole
            // layout.
            this.UpdateFieldPosition();
        }

        /// <summary>
        /// Reads the current camera size on each call, so a recalculation also picks up resolution
        /// changes.
        /// </summary>
        private void UpdateFieldPosition()
        {
            var fieldView = this._fieldView;

            var fieldComponent = this._gameContext.field;
            var elementSize = GameplayViewSettings.CELL_SIZE;
            float fieldWidth = fieldComponent.width * elementSize;
            float fieldHeight = fieldComponent.height * elementSize;

            var yOffsetWorld = 0.56f;

            // Example: at a pixel width of 1920 the margin is 230, and the field centre x becomes
            // (1920 + 230) × 0.5 = 1075 pixels.
            var left = 230 * this._camera.pixelWidth / 1920;
            var fieldScreenPoint = new Vector2((this._camera.pixelWidth + left) * 0.5f, this._camera.pixelHeight * 0.5f);

            // Subtracting half the width and adding half the height turns the centre point into
            // the field's top-left corner in world units.
            var worldFieldPoint = (Vector2)this._camera.ScreenToWorldPoint(fieldScreenPoint) - new Vector2(fieldWidth * 0.5f, -fieldHeight * 0.5f);
            // Converts the top screen edge to world y and adds 0.56, putting the fall start line
            // just above the visible top.
            var fallVerticalOffset = ((Vector2)this._camera.ScreenToWorldPoint(new Vector2(0, this._camera.pixelHeight))).y + yOffsetWorld;

            fieldView.position = worldFieldPoint;
            fieldView.size = new Vector2(fieldWidth, fieldHeight);
            fieldView.elementFallVerticalOffset = fallVerticalOffset;
        }
    }
}
