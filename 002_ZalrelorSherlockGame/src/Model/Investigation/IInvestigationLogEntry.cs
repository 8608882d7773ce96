using System;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Запись журнала расследования
    /// </summary>
    public interface IInvestigationLogEntry : IData
    {
        /// <summary>
        /// Id записи
        /// </summary>
        int id { get; }

        /// <summary>
        /// Тип записи
        /// </summary>
        InvestigationLogEntryType logEntryType { get; }

        /// <summary>
        /// Номер миссии
        /// </summary>
        ushort mission { get; }

        /// <summary>
        /// Индекс действия
        /// </summary>
        ushort actionIndex { get; }

        /// <summary>
        /// Время записи
        /// </summary>
        DateTime entryDate { get; }
    }
}
