using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using SQLite;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using Zalrelor.Sherlock.Game.Model.LocalSave;

namespace Zalrelor.Sherlock.Game.Model.Player
{
    /// <summary>
    /// Данные игрока.
    /// </summary>
    public class PlayerData : SaveRecordData<PlayerParamEntryData>
	{
		/// <summary>
		/// Количество жизней.
		/// </summary>
		public int lives { get; set; }

		/// <summary>
		/// Время, когда закончится восстановление жизней.
		/// </summary>
		public DateTime livesRestore { get; set; }

		/// <summary>
		/// Время, до которого жизней будет бесконечно.
		/// </summary>
		public DateTime infLives { get; set; }

        /// <summary>
        /// Монеты.
        /// </summary>
        public int cash { get; set; }

        /// <summary>
        /// Имя мыши.
        /// </summary>
        public string mouseName { get; set; }

        /// <summary>
        /// Время регистрации.
        /// </summary>
        public DateTime created { get; set; }

        /// <summary>
        /// Включены ли уведомления.
        /// </summary>
        public bool notifyEnabled { get; set; }

        /// <summary>
        /// Уровень.
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// Количество звезд.
        /// </summary>
        public int stars { get; set; }

        /// <summary>
        /// Признак того, что интро-экран был показан.
        /// </summary>
        public bool introShowed { get; set; }

        /// <summary>
        /// Выставленная игроком оценка приложения
        /// </summary>
        public int appRate { get; set; }

        /// <summary>
        /// Время, когда был последний вход в игру.
        /// </summary>
        public DateTime lastVisit { get; set; }

        /// <summary>
        /// Collects the three lives fields into the value type used by the lives model.
        /// </summary>
        public LivesData CreateLivesData()
		{
            return new LivesData(lives, livesRestore, infLives);
		}
	}
}
