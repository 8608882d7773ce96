/*
 * Creates the visual object for view entities that are linked to a game element but have no view
 * yet. For each collected entity, Execute finds the game entity by id, picks a field container by
 * layer and gets an object from the view factory. It stores the object as View and marks the game
 * entity's ViewElement as created. It then applies rotation, offset or an Appear intent by element
 * type, and attaches any animated or game-element view components it finds. Cleanup later removes
 * Appear intents.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class AddGameElementViewSystem : ReactiveSystemBase<ViewEntity>, IAddGameElementViewSystem
    {
        [NotNull]
        private readonly IObjectManager _objectManager;
        private IFieldView _fieldView;
        private GameContext _gameContext;
        private ViewContext _viewContext;
        private IGameplayViewFactory _gameplayViewFactory;
        /// <summary>
        /// Holds every view entity that has an animation intent; Cleanup scans this group, and
        /// _intentBuffer is the reused snapshot list.
        /// </summary>
        private IGroup<ViewEntity> _intents;
        private List<ViewEntity> _intentBuffer;

        public AddGameElementViewSystem(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IFieldView fieldView,
            [NotNull] ViewContext viewContext,
            [NotNull] GameContext gameContext)
            : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)))
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _fieldView = fieldView ?? throw new ArgumentNullException(nameof(fieldView));
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            _viewContext = viewContext;
            _gameplayViewFactory = gameplayViewFactory ?? throw new ArgumentNullException(nameof(gameplayViewFactory));
            _intents = viewContext.GetGroup(ViewMatcher.AnimationIntent);
            _intentBuffer = new List<ViewEntity>();
        }

        public void Cleanup()
        {
            // Cleanup takes a snapshot first because removing the intent takes the entity out of
            // the group being walked. Only Appear intents are removed; other animation intents
            // stay.
            var intents = _intents.GetEntities(_intentBuffer);
            for (var i = 0; i < intents.Count; ++i)
            {
                var intent = intents[i];
                if (intent.hasAnimationIntent && intent.animationIntent.animationId == AnimationId.Appear)
                {
                    intent.RemoveAnimationIntent();
                }
            }
        }

        /// <summary>
        /// Collects entities when they enter the group of game-element entities that are not
        /// destroyed, have no view and are not locked against view creation. This includes entities
        /// that enter when such a lock is lifted.
        /// </summary>
        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
        {
            return context.CreateCollector<ViewEntity>(
                ViewMatcher.AllOf(ViewMatcher.GameElement)
                    .NoneOf(
                        ViewMatcher.Destroyed,
                        ViewMatcher.GameElementView,
                        ViewMatcher.View,
                        ViewMatcher.GameElementViewCreationLocked));
        }

        /// <summary>
        /// Re-checks the trigger conditions at execution time, because components can change
        /// between collection and Execute. This stops a second view from being made for the same
        /// entity.
        /// </summary>
        protected override bool Filter(ViewEntity entity)
        {
            return !entity.isDestroyed && entity.hasGameElement
                                       && !entity.hasGameElementView
                                       && !entity.hasView
                                       && !entity.isGameElementViewCreationLocked;
        }

        protected override void Execute(List<ViewEntity> entities)
        {
            var fieldView = _fieldView;
            var gameContext = _gameContext;
            var viewContext = _viewContext;
            var factory = _gameplayViewFactory;
            var entitiesCount = entities.Count;

            var objectManager = _objectManager;

            for (var i = 0; i < entitiesCount; ++i)
            {
                var viewEntity = entities[i];
                var gameEntity = gameContext.GetEntityWithId(viewEntity.gameElement.gameElementId);
                // If the game entity is missing, a warning is logged and the view entity is left
                // without a view.
                if (gameEntity != null)
                {
                    // Containers are checked in order: field structure first, then substrate, then
                    // cover, and otherwise the main layer. An entity with both substrate and cover
                    // therefore goes to the substrate container.
                    var toContainer = gameEntity.isFieldStructureLayer
                        ? fieldView.structureContainer
                        : gameEntity.hasSubstrateLayer
                            ? fieldView.substrateContainer
                            : gameEntity.hasCoverLayer
                                ? fieldView.coverContainer
                                : fieldView.mainLayerContainer;

                    var elementType = gameEntity.GetElementType();
                    // A statuette gets a view only once it has its head component. Statuettes
                    // without a head are skipped here without any log.
                    if (elementType != ElementType.Statuette || gameEntity.hasStatuetteHead)
                    {
                        var elementView =
                            factory.GetElementView(objectManager, fieldView, toContainer, viewContext, gameEntity,
                                viewEntity);
                        viewEntity.AddView(elementView);
                        // Stores the view entity id on the game entity with the created flag set
                        // to true. The update-request system requires this flag before it flags
                        // view state updates.
                        gameEntity.ReplaceViewElement(viewEntity.GetId(), true);

                        SetupView(gameEntity, viewEntity);

                        var animatedView = elementView.GetComponent<IGameplayAnimatedView>();
                        if (animatedView != null)
                        {
                            viewEntity.AddAnimatedView(animatedView);

                            // An animated view is expected to also carry IManualUpdateAnimation.
                            // If it is missing, a warning is logged and the animated view is still
                            // registered.
                            if (elementView.GetComponent<IManualUpdateAnimation>() == null)
                            {
                                LogWarn($"{nameof(IManualUpdateAnimation)} is required but not found on {elementView}");
                            }
                        }

                        /* Элемент может не иметь вида, подключаемого к уровню (паттерны)! */
                        var gameElementView = elementView.GetComponent<IGameElementView>();
                        if (gameElementView != null)
                        {
                            if (gameEntity.hasColor)
                            {
                                // The string form of the colour value is used as the skin name.
                                gameElementView.SetSkin(gameEntity.color.value.ToString());
                            }

                            viewEntity.AddGameElementView(gameElementView);
                        }
                    }
                }
                else
                    LogWarn($"Linked game element not found: {viewEntity}");
            }
        }

        /// <summary>
        /// Applies presentation settings by element type. Types not listed here get no rotation,
        /// offset or intent.
        /// </summary>
        private void SetupView(GameEntity gameEntity, ViewEntity viewEntity)
        {
            var elementType = gameEntity.GetElementType();
            switch (elementType)
            {
                case ElementType.Combo:
                {
                    if (gameEntity.GetComboType() == Component.GameFeature.Combo.ComboType.Line)
                    {
                        var lineCombo = gameEntity.lineCombo;
                        // Line combos turn to match their effect axis: horizontal uses the angle
                        // of Right, and any other axis uses the angle of Top.
                        var dir = lineCombo.effectAxis == Axis2D.Horizontal
                            ? Direction2D.Right
                            : Direction2D.Top;

                        viewEntity.AddViewRotation(new UnityEngine.Vector3(0, 0, dir.GetAngleDegrees()));
                    }

                    // The disable flag suppresses one Appear animation and is then reset, so later
                    // views of this entity animate again.
                    if (gameEntity.isDisableAppearAnimation)
                    {
                        gameEntity.isDisableAppearAnimation = false;
                        break;
                    }

                    viewEntity.AddAnimationIntent(AnimationId.Appear);
                    break;
                }
                case ElementType.Statuette when gameEntity.hasStatuetteHead:
                {
                    var dir = gameEntity.statuetteHead.direction;
                    // The rotation is the head direction's angle minus 90 degrees. For example, a
                    // head angle of 90 gives a rotation of 0.
                    viewEntity.AddViewRotation(new UnityEngine.Vector3(0, 0, dir.GetAngleDegrees() - 90));
                    break;
                }
                case ElementType.Barrier:
                    var axis = gameEntity.barrier.blockAxis;
                    // For a horizontal block axis, the view shifts by -0.5 on x and rotates 90
                    // degrees. Any other axis shifts it by -0.5 on y with no rotation.
                    viewEntity.AddViewOffset(axis == Axis2D.Horizontal
                        ? new UnityEngine.Vector2(x: -0.5f, y: 0f)
                        : new UnityEngine.Vector2(x: 0f, y: -0.5f));
                    viewEntity.AddViewRotation(new UnityEngine.Vector3(0, 0,
                        axis == Axis2D.Horizontal
                            ? 90
                            : 0));
                    break;
            }
        }
    }
}
