/*
 * Reports level and story-progress analytics. Level start carries the selected boosters.
 * Completion and failure carry the move count, and failure also carries a FinishGameReason from
 * the gameplay finish feature. Chapter origin views, investigation steps, missions and chapter
 * changes are keyed by season and chapter numbers.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	public interface IAnalyticsProgressionEventDispatcher
	{
		/// <summary>
		/// Осуществляет событие level_start.
		/// </summary>
		/// <param name="levelNum">Номер уровня.</param>
		void LevelStart(int levelNum, IList<BoosterType> selectedBoosters);
		void LevelComplete(int levelNum, int moves);
		/// <summary>
		/// reason takes its values from the FinishGameReason enum in the gameplay finish feature.
		/// </summary>
		void LevelFail(int levelNum, FinishGameReason reason, int moves);
		void LevelCancel(int levelNum);

		void ShowChapterOrigin(ushort season, ushort chapter);
		void ShowChapterOriginPage(ushort season, ushort chapter, int pageIndex);
		void InvestigationStart(ushort season, ushort chapter);
		void InvestigationStartComplete(ushort season, ushort chapter);
		/// <summary>
		/// An action is identified by season, chapter, mission number and action index, all ushort;
		/// chapter origin pages use an int pageIndex instead.
		/// </summary>
		void MissionActionComplete(ushort season, ushort chapter, ushort missionNum, ushort actionIndex);
		void MissionComplete(ushort season, ushort chapter, ushort missionNum);
		void InvestigationComplete(ushort season, ushort chapter);
		void NextChapter(ushort season, ushort chapter);
	}
}
