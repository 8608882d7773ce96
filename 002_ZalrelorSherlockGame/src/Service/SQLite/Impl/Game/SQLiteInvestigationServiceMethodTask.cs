/*
 * Base for the investigation service tasks. It adds a shared lookup of an active mission by its
 * number and reports a miss as a task failure.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public abstract class SQLiteInvestigationServiceMethodTask<TResponseData> : SQLiteServiceMethodTask<TResponseData>
        where TResponseData : class, IData {
        protected SQLiteInvestigationServiceMethodTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory) { }
        
        /// <summary>
        /// Returns the first active mission whose num equals missionNum. On a miss it calls
        /// FailWith with ActiveMissionIsEmpty, using one message when the mission list is null and
        /// another when no entry matches. It then sets the out value to null and returns false, so
        /// a caller must stop as soon as it gets false.
        /// </summary>
        protected bool FindMissionOrFail(CurrentInvestigationData investigationData, int missionNum, out ActiveMissionData missionData)
        {
            var missions = investigationData.activeMissions;
            if (missions != null) {
                for (int i = 0, count = missions.Count; i < count; i++) {
                    var mission = missions[i];
                    if (mission.num == missionNum) {
                        missionData = mission;
                        return true;
                    }
                }

                FailWith(SQLiteServiceErrorCode.ActiveMissionIsEmpty,  $"{GetType().Name}: Active mission with num <{missionNum}> is not found.",
                    Controller.Localization.Generated.Lang.serviceErrorActiveMissionIsEmptyMsg);
            }
            else {
                FailWith(SQLiteServiceErrorCode.ActiveMissionIsEmpty,  GetType().Name + ": Can't find action - active missions is null.",
                    Controller.Localization.Generated.Lang.serviceErrorActiveMissionIsEmptyMsg);
            }

            missionData = null;
            return false;
        }
    }
}
