using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.EmbeddedScript
{
    /// <summary>
    /// Встроенный скрипт.
    /// </summary>
    public interface IEmbeddedScript : IModel, IStringRepresentable
    {
        /// <summary>
        /// Код.
        /// </summary>
        string code { get; }
    }
}
