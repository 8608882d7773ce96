using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Задача.
    /// </summary>
    public interface IMission : IBindableModel<IInvestigation>, IStringRepresentable
    {
        /// <summary>
        /// Номер.
        /// </summary>
        ushort num { get; }

        /// <summary>
        /// Заголовок миссии.
        /// </summary>
        string localizedTitle { get; }

        /// <summary>
        /// Зависимости
        /// </summary>
        ushort[] dependencies { get; }

        /// <summary>
        /// Действия.
        /// </summary>
        IMissionAction[] actions { get; }

        /// <summary>
        /// Текущее действие.
        /// </summary>
        [CanBeNull]
        IMissionAction currentAction { get; }

        /// <summary>
        /// Стоимость одного действия миссии.
        /// </summary>
        ushort actionCost { get; }
        
        /// <summary>
        /// Фиксация получения награды за миссию
        /// </summary>
        bool isCompleted { get; }

        /// <summary>
        /// Ресурс иконки.
        /// </summary>
        [CanBeNull]
        IResource<ISprite> iconRes { get; set; }

        /// <summary>
        /// Returns the position of the given action within this mission's action list, as a ushort.
        /// </summary>
        ushort GetActionIndex([NotNull] IMissionAction action);

        /// <summary>
        /// Refreshes mission progress from saved data; null active-mission data is allowed, and
        /// completed sets the completion flag.
        /// </summary>
        void Update([CanBeNull] ActiveMissionData activeMissionData, bool completed);
    }
}
