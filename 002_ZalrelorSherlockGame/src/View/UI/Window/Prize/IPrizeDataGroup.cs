using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    /// <summary>
    /// Призы в окне приза.
    /// </summary>
    public interface IPrizeDataGroup : IDataGroup<IPrize>
    {
    }
}
