using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    /// <summary>
    /// Тексты реплик на странице комикса.
    /// </summary>
    public interface IComicsBalloonTextDataGroup : IDataGroup<IComicsBalloon>
    {
    }
}
