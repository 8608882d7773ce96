using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Prize;

namespace Zalrelor.Sherlock.Game.Model.Response.Game
{
    /// <summary>
    /// Server reply when a game finishes: lives and prizes.
    /// </summary>
    public class FinishGameResponseData : IData
    {
        /// <summary>
        /// Информация о жизнях.
        /// </summary>
        public LivesData lives;

        /// <summary>
        /// "Призы" за завершение игры.
        /// </summary>
        public IList<PrizeData> prizes;
    }
}
