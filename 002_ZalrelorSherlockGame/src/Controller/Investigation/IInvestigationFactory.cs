/*
 * Builds investigation models: an investigation, a mission and a mission action. Each can be built
 * either from explicit values or from a matching data object, and each result is marked non-null.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public interface IInvestigationFactory : IFactory, IDisposable
    {
        /// <summary>
        /// maxMissionsAtOnce is a byte, so 0–255, and missions must be non-empty.
        /// </summary>
        [NotNull]
        IInvestigation CreateInvestigation([NotNull] IChapter chapter, [NotNull, NotEmpty] IMission[] missions, byte maxMissionsAtOnce);

        [NotNull]
        IInvestigation CreateInvestigation([NotNull] IChapter chapter, [NotNull] InvestigationData data);

        /// <summary>
        /// dependencies is marked non-empty, so a mission built from values lists at least one
        /// dependency. num and actionCost are ushort.
        /// </summary>
        [NotNull]
        IMission CreateMission(ushort num, [NotNull, NotEmpty] string localizedTitle, [NotNull, NotEmpty] ushort[] dependencies, [NotNull, NotEmpty] IMissionAction[] actions, ushort actionCost);

        [NotNull]
        IMission CreateMission([NotNull] MissionData data);

        [NotNull]
        IMissionAction CreateMissionAction(MissionActionType type, int timerSeconds, string localizedDoLabel = null, string localizedMotivationText = null);

        [NotNull]
        IMissionAction CreateMissionAction([NotNull] MissionActionData data);
    }
}
