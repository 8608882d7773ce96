/*
 * Prize window contract whose Setup takes a prize list, a title and optional text.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    /// <summary>
    /// Интерфейс окна награды.
    /// </summary>
    public interface IUIPrizeWindow : IUIWindow<object>
    {
        /// <summary>
        /// text defaults to null and is the only argument not marked NotNull.
        /// </summary>
        void Setup([NotNull] IModelList<IPrize> prizeList, [NotNull] string title, string text = null);
    }
}
