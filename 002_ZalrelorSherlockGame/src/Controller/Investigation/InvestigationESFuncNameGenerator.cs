/*
 * Builds the fixed function-name strings for investigation events. The per-action names join the
 * mission number and action index, so each mission action gets its own names. For example, mission
 * 3, action 2 gives "ApplyMission3Action2Start".
 */
using System;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public static class InvestigationESFuncNameGenerator
    {
        public static string GetStartInvestigation()
        {
            return "StartInvestigation";
        }

        public static string GetApplySimpleAction(ushort missionNum, ushort actionIndex)
        {
            return $"ApplyMission{missionNum}Action{actionIndex}";
        }

        /// <summary>
        /// The Start, TimeUp and Completed variants share one prefix and differ only in suffix, so
        /// the three names for one timed action always stay in step.
        /// </summary>
        public static string GetApplyActionWithTimerStart(ushort missionNum, ushort actionIndex)
        {
            return $"ApplyMission{missionNum}Action{actionIndex}Start";
        }

        public static string GetApplyActionWithTimerTimeUp(ushort missionNum, ushort actionIndex)
        {
            return $"ApplyMission{missionNum}Action{actionIndex}TimeUp";
        }

        public static string GetApplyActionWithTimerCompleted(ushort missionNum, ushort actionIndex)
        {
            return $"ApplyMission{missionNum}Action{actionIndex}Completed";
        }

        public static string GetApplyActionBeforeNextChapter()
        {
            return "ApplyMissionActionBeforeNextChapter";
        }

        public static string GetCreateInvestigation()
        {
            return "CreateInvestigation";
        }

        public static string GetCreateChapter()
        {
            return "CreateChapter";
        }
    }
}
