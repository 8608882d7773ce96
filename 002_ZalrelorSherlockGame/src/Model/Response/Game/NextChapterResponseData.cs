using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Response.Game
{
    /// <summary>
    /// Numbers of the season and chapter that come next.
    /// </summary>
    public class NextChapterResponseData : IData
    {
        /// <summary>
        /// Номер следующего сезона.
        /// </summary>
        public int season { get; set; }

        /// <summary>
        /// Номер следующей главы.
        /// </summary>
        public int chapter { get; set; }
    }
}
