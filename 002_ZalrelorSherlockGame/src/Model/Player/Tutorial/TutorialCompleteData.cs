using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Player.Tutorial
{
    /// <summary>
    /// Данные выполненного однократного действия (для туториала)
    /// </summary>
    [Table("tutorial_complete")]
    public class TutorialCompleteData : ITutorialComplete
    {
        /// <summary>
        /// Id туториала
        /// </summary>
        [Unique]
        public string tutorialId { get; set; }

        /// <summary>
        /// Когда выполнено
        /// </summary>
        public DateTime finished { get; set; }

	    public override string ToString()
		    => "TutorialCompleteData{tutorialId=" + tutorialId + ", finished=" + finished.GetStringRepresentation() + "}";
	}
}
