using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Товар с описанием.
    /// </summary>
    public interface IDescProduct : IProduct, IStringRepresentable
    {
        /// <summary>
        /// Локализованное описание.
        /// </summary>
        string localizedDesc { get; }
    }
}
