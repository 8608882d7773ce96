using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Расследование.
    /// </summary>
    public interface IInvestigation : IModel, IStringRepresentable
    {
        /// <summary>
        /// Raised with the list of missions that have become available to start.
        /// </summary>
        event EventHandler<IReadOnlyList<IMission>> UpdatedAvailableMissions;
        /// <summary>
        /// Raised when the investigation state property changes.
        /// </summary>
        event EventHandler StateChanged;

        /// <summary>
        /// Состояние расследования.
        /// </summary>
        InvestigationState state { get; set; }

        /// <summary>
        /// Максимальное доступное количество активных миссий
        /// </summary>
        byte maxMissionsAtOnce { get; }

        /// <summary>
        /// Процент исследованности.
        /// </summary>
        byte progressPct { get; }

        /// <summary>
        /// Глава.
        /// </summary>
        IChapter chapter { get; }

        /// <summary>
        /// Список миссий расследования.
        /// </summary>
        IMission[] missions { get; }

        /// <summary>
        /// Записи журнала текущего расследования
        /// </summary>
        IReadOnlyList<IInvestigationLogEntry> LogEntries { get; }

        /// <summary>
        /// Текущая локация.
        /// </summary>
        [CanBeNull]
        ILocation currentLocation { get; }

        /// <summary>
        /// Индекс текущей локации в списке.
        /// </summary>
        int currentLocationIndex { get; }

        /// <summary>
        /// Стартовое действие.
        /// </summary>
        [CanBeNull]
        IMissionAction startingAction { get; set; }

        /// <summary>
        /// Выполнитель встроенного скрипта.
        /// </summary>
        [CanBeNull]
        IEmbeddedScriptRunner scriptRunner { get; set; }

        /// <summary>
        /// Флаг, полученный ли приз по окончании расследования.
        /// </summary>
        bool isGotPrize { get; set; }

        /// <summary>
        /// Выбрать доступные для старта миссии.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        IReadOnlyList<IMission> GetAvailableMissions();

        /// <summary>
        /// Выбрать миссию по номеру.
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        [CanBeNull]
        IMission GetMissionByNum(int num);

        /// <summary>
        /// Изменить локацию.
        /// </summary>
        /// <param name="location"></param>
        void ChangeLocation([NotNull] ILocation location);

        /// <summary>
        /// Обновить состояние.
        /// </summary>
        /// <param name="data"></param>
        void Update([NotNull] CurrentInvestigationData data);

        /// <summary>
        /// Adds a mission to this investigation; the argument must not be null.
        /// </summary>
        void AddMission([NotNull] IMission mission);
        
        /// <summary>
        /// Appends an entry to the investigation log; the argument must not be null.
        /// </summary>
        void AddLogEntry([NotNull] IInvestigationLogEntry logEntry);
    }
}
