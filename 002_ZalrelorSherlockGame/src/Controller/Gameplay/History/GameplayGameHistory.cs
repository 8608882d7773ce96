using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Booster;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.History
{
	/// <summary>
	/// The record of one played level: what it started with and the actions taken, enough to replay
	/// it.
	/// </summary>
	public class GameplayGameHistory
	{
		/// <summary>
		/// Version of the serialized layout that GameplayGameHistoryHelper writes.
		/// </summary>
		public int version = 1;
		public int seed;
		public int level;
		public int levelRevision;
		public List<BoosterType> selectedBoosters = new List<BoosterType>();
		public List<GameplayGameHistoryAction> actions = new List<GameplayGameHistoryAction>();
	}
}
