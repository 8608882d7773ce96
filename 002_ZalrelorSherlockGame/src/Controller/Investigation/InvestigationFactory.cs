/*
 * Builds investigation models either from ready objects or from data records. The data overloads
 * walk down the nesting from investigation to missions to actions, and each child is built through
 * the overload one level down. The timer and localization services come from the dependency
 * injection container on every call. Localization keys are turned into display strings here, when
 * the model is created.
 */
using System;

using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class InvestigationFactory : FactoryByDependencyInjection
        , IInvestigationFactory
    {
        public InvestigationFactory([NotNull] IDependencyInjection di) : base(di) { }

        public IInvestigation CreateInvestigation(IChapter chapter, IMission[] missions, byte maxMissionsAtOnce)
        {
            return new Model.Investigation.Investigation(this.Resolve<ITimeManager>(), chapter, missions, maxMissionsAtOnce);
        }

        /// <summary>
        /// Null data or a null missions array throws. An empty array gives an investigation with no
        /// missions. Missions keep their order by index, so data.missions[i] becomes missions[i].
        /// </summary>
        public IInvestigation CreateInvestigation(IChapter chapter, InvestigationData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            if (data.missions == null) throw new ArgumentException("Missions can't be null.", nameof(data));

            var count = data.missions.Length;
            var missions = new IMission[count];
            for (int i = 0; i < count; ++i)
            {
                missions[i] = this.CreateMission(data.missions[i]);
            }

            return this.CreateInvestigation(chapter, missions, data.maxMissionsAtOnce);
        }

        public IMission CreateMission(ushort num, string localizedTitle, ushort[] dependencies, IMissionAction[] actions, ushort actionCost)
        {
            return new Mission(num, localizedTitle, dependencies, actions, actionCost);
        }

        /// <summary>
        /// Every action is built before the title is looked up, so a null entry in data.actions
        /// throws from CreateMissionAction before any localization lookup. Dependencies and
        /// actionCost are passed on as they are.
        /// </summary>
        public IMission CreateMission(MissionData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            if (data.actions == null) throw new ArgumentException("Actions can't be null.", nameof(data));

            var count = data.actions.Length;
            var actions = new IMissionAction[count];
            for (int i = 0; i < count; ++i)
            {
                actions[i] = this.CreateMissionAction(data.actions[i]);
            }

            var localizationManager = this.Resolve<ILocalizationManager>();
            return this.CreateMission(data.num, localizationManager.GetString(data.localizedTitleKey), data.dependencies, actions, data.actionCost);
        }

        public IMissionAction CreateMissionAction(MissionActionType type, int timerSeconds, string localizedDoLabel = null, string localizedMotivationText = null)
        {
            return new MissionAction(this.Resolve<ITimeManager>(), this.Resolve<ITimerFactory>(), type, timerSeconds, localizedDoLabel, localizedMotivationText);
        }

        /// <summary>
        /// Actions built from data never get a do-label, because null is always passed. A null
        /// motivation key gives null text and skips the localization lookup.
        /// </summary>
        public IMissionAction CreateMissionAction(MissionActionData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            var localizationManager = this.Resolve<ILocalizationManager>();
            var motivationTest = data.localizedMotivationTextKey != null ? localizationManager.GetString(data.localizedMotivationTextKey) : null;
            return this.CreateMissionAction(data.type, data.timerSeconds, null, motivationTest);
        }

        /// <summary>
        /// The factory keeps no resources of its own beyond what the base class manages, so there
        /// is nothing to release here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Do nothing
        }
    }
}
