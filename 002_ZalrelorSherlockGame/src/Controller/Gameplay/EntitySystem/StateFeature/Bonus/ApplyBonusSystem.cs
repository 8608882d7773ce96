/*
 * Starts applying a bonus. Each state entity that gains a Bonus component is put into default
 * target selection and given a combo build request of the bonus's type with lightning, plus the
 * ReplaceElement flag.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus
{
    using System;
    using System.Collections.Generic;
    using Common;
    using Build;
    using Component.GameFeature.Replace;
    using Entitas;
    using JetBrains.Annotations;
    
    public class ApplyBonusSystem : ReactiveSystemBase<StateEntity>, IApplyBonusSystem
    {
        public ApplyBonusSystem([NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.Bonus));
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.hasBonus;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var total = entities.Count;
            for (var i = 0; i < total; i++)
            {
                var se = entities[i];
                // SelectTarget together with Bonus puts the entity in ApplyBonusLockSystem's
                // selection group, unless it already has Target or is destroyed.
                se.AddSelectTarget(SelectTargetType.Default);
                se.AddBuildCombo(se.bonus.type, generateLighting: true);
                se.isReplaceElement = true;
            }
        }
    }
}
