/*
 * Declares a comics page whose parent is an IComics, with an image and a settable canShow flag.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    /// <summary>
    /// Страница комиксов.
    /// </summary>
    public interface IComicsPage : IModel<IComics>, IImageModel
    {
        bool canShow { get; set; }
    }
}
