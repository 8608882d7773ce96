using Zalrelor.Sherlock.Game.Model.Prize;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    /// <summary>
    /// Отображение одного приза.
    /// </summary>
    public interface IPrizeRenderer : IDataRenderer<IPrize>
    {
    }
}
