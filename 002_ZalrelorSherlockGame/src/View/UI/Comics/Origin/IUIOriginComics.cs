using Zalrelor.Sherlock.Game.Model.Comics;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    /// <summary>
    /// Комикс-предыстория главы.
    /// </summary>
    public interface IUIOriginComics : IUIComics<IOriginComicsPage>
    {
    }
}
