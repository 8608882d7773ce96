/*
 * Creates game entities for build requests on state entities. A request is collected when
 * BuildElement is added, or when BuildLocked is removed from an entity that has it, since either
 * makes the entity enter the matcher's group. The factory makes combos from the entity's combo
 * type and lightning flag, and crystals from an optional color, both with the shared random
 * generator. The new game entity's id is stored in the request's Source component, which marks the
 * request as done.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build
{
    using System;
    using System.Collections.Generic;
    using Common;
    using Component;
    using Entitas;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
    using Zalrelor.Sherlock.Support.Random;
    using JetBrains.Annotations;
    using Model.Gameplay;
    
    public class BuildElementSystem: ReactiveSystemBase<StateEntity>, IBuildElementSystem
    {
        private IEntityFactory _entityFactory;
        private IRandomGenerator _randomGenerator;

        public BuildElementSystem(
            [NotNull] IEntityFactory entityFactory,
            [NotNull] IRandomGenerator randomGenerator,
            [NotNull] StateContext stateContext) : base(stateContext)
        {
            if (entityFactory == null)
            {
                throw new ArgumentNullException(nameof(entityFactory));
            }

            if (randomGenerator == null)
            {
                throw new ArgumentNullException(nameof(randomGenerator));
            }
            
            _entityFactory = entityFactory;
            _randomGenerator = randomGenerator;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.BuildElement).NoneOf(StateMatcher.BuildLocked));
        }

        protected override bool Filter(StateEntity entity)
        {
            // A Source id of zero or more means the element was already built, so the request is
            // skipped; a negative id counts as not built. Example: Source -1 passes, and is
            // replaced with the new entity's id.
            var hasSource = entity.hasSource && entity.source.entityId >= 0;
            return entity.hasBuildElement && entity.buildElement.elementType != ElementType.None
                                          && !hasSource
                                          && !entity.isBuildLocked;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var total = entities.Count;
            var randomGenerator = _randomGenerator;
            var entityFactory = _entityFactory;

            for (var i = 0; i < total; i++)
            {
                var stateEntity = entities[i];
                var buildElementComponent = stateEntity.buildElement;
                var elementType = buildElementComponent.elementType;

                GameEntity gameEntity = null;
                
                switch (elementType)
                {
                    case ElementType.Combo:
                        gameEntity = entityFactory.CreateRandomCombo(
                            randomGenerator, 
                            stateEntity.GetComboType(), 
                            stateEntity.isLigtningBuild);

                        // The activate flag from the request becomes ComboActivate on the created
                        // combo.
                        if (buildElementComponent.activate)
                        {
                            gameEntity.isComboActivate = true;
                        }

                        break;
                    case ElementType.Crystal:
                        // Color is optional; without a Color component the factory gets
                        // ElementColor.None.
                        var color = stateEntity.hasColor
                            ? stateEntity.color.value
                            : ElementColor.None; 
                        gameEntity = entityFactory.CreateRandomCrystal(
                            randomGenerator,
                            color);
                        break;
                    // None is already rejected by Filter; unknown types are logged and skipped
                    // without touching Source.
                    case ElementType.None:
                        continue;
                    default:
                        LogWarn("Unexpected element type", nameof(Execute));
                        continue;
                }

                if (gameEntity != null)
                {
                    var entityId = gameEntity.GetId();

                    if (stateEntity.isDisableAppearAnimation)
                    {
                        gameEntity.isDisableAppearAnimation = true;
                    }
                    
                    // Add and Replace differ only in whether Source already exists; after this the
                    // Filter rejects the entity, so it is not built twice.
                    if (!stateEntity.hasSource)
                    {
                        stateEntity.AddSource(entityId);
                    }
                    else
                    {
                        stateEntity.ReplaceSource(entityId);
                    }                    
                }
            }
        }
    }
}
