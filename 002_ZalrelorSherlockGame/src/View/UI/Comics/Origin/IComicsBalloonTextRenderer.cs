using Zalrelor.Sherlock.Game.Model.Comics;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    /// <summary>
    /// Отображение текста одной реплики комикса.
    /// </summary>
    public interface IComicsBalloonTextRenderer : IDataRenderer<IComicsBalloon>
    {
    }
}
