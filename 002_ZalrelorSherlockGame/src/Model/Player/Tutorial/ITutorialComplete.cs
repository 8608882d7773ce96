using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Player.Tutorial
{
    /// <summary>
    /// Завершенный туториал.
    /// </summary>
    public interface ITutorialComplete : IData, IStringRepresentable
    {
        /// <summary>
        /// Id туториала.
        /// </summary>
        string tutorialId { get; }

        /// <summary>
        /// Время окончания.
        /// </summary>
        DateTime finished { get; }
    }
}
